/*
 * Target pickers that let the owning player of the context's source choose entities from a list or
 * from a pile's children. Filters added with With keep only entities that every filter accepts
 * once the context targets them. pickTargets either auto-selects the valid targets, when allowed
 * and the bounds permit, or sends a selection request listing them. ParseResponse then returns
 * either the auto-selected entities or those named in the response, looked up in the match's
 * entity table. AllFrom builds on TakeFrom with a count of -1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using solnerex.core.match;
using solnerex.core.match.selection;
using solnerex.core.match.selection.messages.outgoing;
using offlinePlay.offlineActions;
using offlinePlay.offlineEntities;

namespace offlinePlay.offlineContext
{
    public class SelectedFrom : OfflineTargetPicker<OfflineEntity>
    {
        /// <summary>
        /// Null means the player was asked; otherwise it holds the IDs taken without asking. It is
        /// reset on every pickTargets call.
        /// </summary>
        private EntityID[] autoSelected;
        private List<OfflineEntity> entities;
        private int max;
        private int min;

        /// <summary>
        /// The pile's children are copied into a list at construction, so entities added to the
        /// pile later are not offered.
        /// </summary>
        public SelectedFrom(OfflineEntity pile) : this(pile.Children)
        {
            
        }
        
        private bool forced;
        private bool autoSelect;
        
        private List<Func<OfflineContext, bool>> propertiesPhrases = new List<Func<OfflineContext, bool>>();
        
        public SelectedFrom(IEnumerable<OfflineEntity> entities, bool forced = true, int max = 1, int min = -1)
        {
            this.entities = entities.ToList();

            this.forced = forced;
            this.max = max;
            this.min = min;
        }

        public SelectedFrom With(Func<OfflineContext, bool> propertiesPhrase)
        {
            propertiesPhrases.Add(propertiesPhrase);

            return this;
        }

        public SelectedFrom WithAutoSelect()
        {
            autoSelect = true;
            return this;
        }

        protected override IEnumerable<OfflineEntity> ParseResponse(object response)
        {
            if (autoSelected == null)
            {
                // Only the first target response is read, and it is expected to be an entity list
                // whose IDs are looked up in the match's entities.
                return ((response as SelectionWithTargets)
                    .selection.targetResponses.First() as EntityListTargetResponse)
                    .EntityList
                    .Select(@as => Match.Entities[@as]);
            }
            else
            {
                return autoSelected.Select(@as => Match.Entities[@as]);
            }
        }

        protected override IEnumerable<OfflineAction> pickTargets()
        {
            autoSelected = null;
            EntityID[] validTargets = entities.Where(@_ => propertiesPhrases.All(allow => allow(context.WithTarget(@_)))).Select(@as => @as.EntityID).ToArray();
            // if it's going to auto select and it forced them to pick all entities in the list, there is no need for them to pick.
            if (autoSelect && forced)
            {
                // Worked example: with min -1 and max 1, one valid target is taken without asking,
                // while two or more prompt the player. With min 3, up to three valid targets are
                // taken outright. Zero valid targets auto-selects an empty set.
                if ((min == -1 && validTargets.Length <= max) || (validTargets.Length <= min))
                {
                    autoSelected = validTargets;
                    yield break;
                }
            }
            yield return OfflineActionDecorators.SendTo(new SelectionWithTargetsRequired
                {
                    IgnoreFirst = true,
                    TargetMap = new Dictionary<EntityID, TargetInformation[]>
                    {
                        {
                            context.Source.OwningPlayer.EntityID, new[]
                            {
                                ((TargetInformation) new EntityListTargetInformation
                                {
                                    // The request is addressed to the source's owning player,
                                    // keyed by that player's ID. Name falls back to a fixed label
                                    // when Kind is null.
                                    ValidTargets = validTargets,
                                    Name = Kind ?? "EntityListTargetInformation",
                                    NumberToSelect = max,
                                    MinimumToSelect = min,
                                    Forced = forced,
                                    TargetPrompt = Prompt,
                                })
                            }
                        },
                    },
                    TargetType = Kind,
                    Prompt = Prompt,
                    SourceID = context.Source.EntityID,
                }, context.Source.OwningPlayer);
        }
    }

    public class AllFrom : TakeFrom
    {
        public AllFrom(OfflineEntity pile)
            : base(-1, pile)
        {
        }
    }
}
