/*
 * Runs a list of commands in order inside one StationaryRequester, which is disposed after the
 * last command finishes. The constructor overloads forward to the full one. Where no source is
 * given, they use entity as the source, and they default startHidden to false. Unlike
 * RunCommandsInCurve, the context is stored exactly as given, with no platform check.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using cardinal.src.prefabs;
using solnerex.core.commands;
using solnerex.core.match;
using zen.src.prefabs;
using zen.src.zen.match.disposableRequesters;

namespace zen.src.match.animations.commands
{
    public class RunCommandsInStationaryRequester : Command
    {

        private Command[] innerCommands;
        private EntityComponent entity;
        private EntityComponent source;
        private ZenKabbageContext context;
        bool startHidden;

        public RunCommandsInStationaryRequester(EntityComponent entity, EntityComponent source, ZenKabbageContext context, IEnumerable<Command> innerCommands) : this(entity, source, context, innerCommands.ToArray())
        {
        }

        public RunCommandsInStationaryRequester(EntityComponent entity, ZenKabbageContext context, IEnumerable<Command> innerCommands) : this(entity, entity, context, innerCommands.ToArray())
        {
        }

         public RunCommandsInStationaryRequester(EntityComponent entity, ZenKabbageContext context, params Command[] innerCommands) : this(entity, entity, context, innerCommands.ToArray())
        {
        }

         /// <summary>
         /// Forwards with startHidden set to false.
         /// </summary>
         public RunCommandsInStationaryRequester(EntityComponent entity, EntityComponent source, ZenKabbageContext context, params Command[] innerCommands) : this(entity, source, context, false, innerCommands)
        {
        }


        /// <summary>
        /// Optional: it must be set through WithDestination before execution, otherwise the
        /// requester receives null.
        /// </summary>
        EntityComponent destination = null;
        public RunCommandsInStationaryRequester WithDestination(EntityComponent destination)
        {
            this.destination = destination;
            return this;
        }
        public RunCommandsInStationaryRequester(EntityComponent entity, EntityComponent source, ZenKabbageContext context, bool startHidden, params Command[] innerCommands) {
            this.innerCommands = innerCommands;
            this.entity = entity;
            this.source = source;
            this.startHidden = startHidden;
            this.context = context;
       }

        protected override IEnumerator execute()
        {

            // The requester spans every inner command, so with an empty command list it is created
            // and disposed straight away.
            using (var disposableRequester = new StationaryRequester(entity, source, context, startHidden, destination)) {
                foreach(Command c in innerCommands) {
                    yield return c;            
                }
            }
            yield break;
        }


       
    }
}
