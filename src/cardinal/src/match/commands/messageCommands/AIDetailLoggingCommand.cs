/*
 * Saves a logged AI detail message as an .xml file in an ai_detail_logs folder under the
 * application's data path. Does nothing for a null or empty message.
 */
using solnerex.core.logging.messages;
using solnerex.core.commands;
using solnerex.core.match.commands;
using System.Collections;
using System.IO;

namespace cardinal.src.match.commands.messageCommands
{
    public class AIDetailLoggingCommand : Command
    {
        private readonly string message;
        [MessageCommandConstructor]
        public AIDetailLoggingCommand(AIDetailLoggingMessage message) {
            this.message = message.Message;
        }

        protected override IEnumerator execute()
        {
            if(!string.IsNullOrEmpty(message))
            {
                string path = UnityEngine.Application.dataPath;
                path = Path.Combine(path, "ai_detail_logs");

                long seconds;
                var unixEpoch = new System.DateTime(1970, 1, 1);
                long epochTicks = unixEpoch.Ticks;
                // Whole seconds since the Unix epoch, so 90 seconds after it gives
                // AI_Detail_Logging_90.xml. Two messages in the same second write the same file,
                // and the later one replaces the earlier.
                seconds = (System.DateTime.UtcNow.Ticks - epochTicks) / System.TimeSpan.TicksPerSecond;

                string filename = "AI_Detail_Logging_" + seconds + ".xml";

                Directory.CreateDirectory(path);

                File.WriteAllText(System.IO.Path.Combine(path, filename), message);
            }
            yield break;
        }
    }
}
