/*
 * Picks targets automatically, without asking a player: it takes up to a given number of the
 * pile's children that pass every filter added through With. pickTargets computes the choice and
 * stores it, sending no messages. ParseResponse ignores the response and returns the stored list,
 * so picking has to happen before parsing.
 */
using solnerex.core.match;
using solnerex.core.match.selection;
using offlinePlay.offlineActions;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using offlinePlay.offlineEntities;
using System;
using offlinePlay.offlinePlay.offlineContext.whereClauses;
namespace offlinePlay.offlineContext
{

    public class TakeFrom : OfflineTargetPicker<OfflineEntity>
    {
        private int number;
        private OfflineEntity pile;
        private List<Func<OfflineContext, bool>> propertiesPhrases = new List<Func<OfflineContext, bool>>();
        private List<OfflineEntity> choice = new List<OfflineEntity>();

        public TakeFrom(int number, OfflineEntity pile)
        {
            this.number = number;
            this.pile = pile;
        }

        /// <summary>
        /// Returns this so that calls can be chained; filters accumulate on the instance.
        /// </summary>
        public TakeFrom With(Func<OfflineContext, bool> propertiesPhrase)
        {
            propertiesPhrases.Add(propertiesPhrase);
            return this;
        }

        public TakeFrom With(PropertiesPhrase propertiesPhrase)
        {
            propertiesPhrases.Add(propertiesPhrase.Evaluate);
            return this;
        }

        protected override IEnumerable<OfflineEntity> ParseResponse(object response)
        {
            foreach(var entity in choice)
            {
                yield return entity;
            }
        }

        override protected IEnumerable<OfflineAction> pickTargets()
        {
            // Each child is tested with the context retargeted at that child. With no filters, All
            // is true and every child passes.
            var query = pile.Children.Where(_ => propertiesPhrases.All(allow => allow(this.context.WithTarget(_))));
            // A negative number means no limit, while zero takes nothing.
            if(this.number >= 0)
            {
                query = query.Take(number);
            }
            // ToList fixes the choice at this point, so later changes to the pile don't alter it.
            this.choice = query.ToList();
            yield break;
        }
    }   
}
