/*
 * Runs a list of commands in order and wraps each one in its own StationaryRequester, which is
 * disposed as soon as that command finishes. The shorter constructors forward to the full one.
 * Where no source is given, they pass entity as the source, and they default startHidden to false
 * and the curve parent to null. WithDestination has to be called before execution, because the
 * destination is read each time a requester is built.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using cardinal.src.data;
using cardinal.src.prefabs;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.match;
using solnerex.core.platform;
using zen.src.prefabs;
using zen.src.zen.match.disposableRequesters;

namespace zen.src.match.animations.commands
{
    public class RunCommandsInCurve : Command
    {

        private Command[] innerCommands;
        private EntityComponent entity;
        private EntityComponent source;
        private ZenKabbageContext context;
        bool startHidden;

        public RunCommandsInCurve(EntityComponent entity, EntityComponent source, ZenKabbageContext context, IEnumerable<Command> innerCommands) : this(entity, source, context, innerCommands.ToArray())
        {
        }

        public RunCommandsInCurve(EntityComponent entity, ZenKabbageContext context, IEnumerable<Command> innerCommands) : this(entity, entity, context, innerCommands.ToArray())
        {
        }

         public RunCommandsInCurve(EntityComponent entity, ZenKabbageContext context, params Command[] innerCommands) : this(entity, entity, context, innerCommands.ToArray())
        {
        }

         /// <summary>
         /// Forwards with startHidden set to false and no curve parent.
         /// </summary>
         public RunCommandsInCurve(EntityComponent entity, EntityComponent source, ZenKabbageContext context, params Command[] innerCommands) : this(entity, source, context, false, null, innerCommands)
        {
        }


        /// <summary>
        /// Stays null unless WithDestination is called; the same value is passed to every
        /// requester.
        /// </summary>
        EntityComponent destination = null;
        public RunCommandsInCurve WithDestination(EntityComponent destination)
        {
            this.destination = destination;
            return this;
        }

        UnityEngine.Transform curveParent;

        public RunCommandsInCurve(EntityComponent entity, EntityComponent source, ZenKabbageContext context, bool startHidden, UnityEngine.Transform curveParent, params Command[] innerCommands) {
            this.innerCommands = innerCommands;
            this.entity = entity;
            this.source = source;
            this.startHidden = startHidden;
            this.curveParent = curveParent;

            // When the platform value is 2, the context is switched to the Phone flavour before it
            // is stored; any other platform keeps the given context.
            if (PlatformUtil.CurrentPlatform == 2u) {
                context = context.WithFlavor(ZenKabbageFlavors.Phone);
            }

            this.context = context;
       }

        protected override IEnumerator execute()
        {
            foreach(Command c in innerCommands) {
                // Example: with three inner commands, three requesters are created and disposed
                // one after another, whereas RunCommandsInStationaryRequester shares a single
                // requester across all of them.
                using (var requester = new StationaryRequester(entity, source, context, startHidden, destination)) {
                    yield return c;
                }
            }
        }
    }
}
