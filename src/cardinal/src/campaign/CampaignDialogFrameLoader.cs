/*
 * Turns a scenario's description text into a list of dialog frames, one for each line of at least
 * two characters. LoadFrames splits the text on newlines and then on the first bold-close marker
 * to separate an optional speaker from the line. getVOLine builds each frame's voice-over handle
 * from two numbers: the scenario's position among the counted chapters under its grandparent, and
 * the line's running number.
 */
using System.Collections.Generic;
using cardinal.src.campaign.data;
using solnerex.core;
using solnerex.core.attributes;
using solnerex.core.localization;
using solnerex.core.progression;
using hydra.attributes;

namespace cardinal.src.campaign
{
    internal class CampaignDialogFrameLoader
    {
        public static List<CampaignDialogFrameModel> LoadFrames(ScenarioComponent scenario)
        {
            List<CampaignDialogFrameModel> list = new List<CampaignDialogFrameModel>();
            SerializableScenario serializableScenario = scenario.ToSerializableScenario();
            MutableAttributes attributes = serializableScenario.Attributes;
            LocalizableText value = attributes.GetAttribute<LocalizableText>(HydraAttributes.Description).Value;
            string displayText = value.DisplayText;
            string[] lines = displayText.Split(new string[] { "\n" }, System.StringSplitOptions.None);
            int lineNumber = 0;
            foreach (var dialog in lines)
            {
                // Empty and one-character lines are skipped before lineNumber is advanced, so
                // handle numbers stay consecutive over the lines that are kept.
                if (dialog.Length < 2)
                {
                    continue;
                }
                lineNumber++;
                string name;
                string text;
                string[] parts = dialog.Split(new string[] { ":</b>" }, System.StringSplitOptions.None);
                // Example: "<b>Guide:</b> Hi" splits into "<b>Guide" and " Hi", and the closing
                // tag is added back to give the name "<b>Guide</b>". A line without the marker
                // gets an empty name and keeps the whole line as its text.
                if (parts.Length > 1)
                {
                    name = parts[0] + "</b>";
                    text = parts[1];
                }
                else
                {
                    name = string.Empty;
                    text = dialog;
                }
                // lineNumber is 1-based here, so the first kept line of the fourth counted chapter
                // gets "ch04_001".
                string voHandle = getVOLine(scenario, lineNumber);
                CampaignDialogFrameModel item = new CampaignDialogFrameModel(name, text, voHandle);
                list.Add(item);
            }
            return list;
        }

        private static string getVOLine(ScenarioComponent scenario, int index)
        {
            // Starts at 1 and counts every chapter that comes before the scenario and is neither a
            // movie nor a rewards scene, walking the acts in order.
            int tempActIndex = 1;
            bool foundScenario = false;
            // The flag ends the outer loop after a match, because the break in the inner loop
            // leaves only that loop.
            foreach (ScenarioComponent act in scenario.Parent.Parent.Children)
            {
                if (foundScenario)
                {
                    break;
                }
                foreach (ScenarioComponent chapter in act.Children)
                {
                    // Movie and rewards chapters are skipped before the comparison. If the
                    // scenario is one of them, or is never matched, the count ends one past the
                    // number of counted chapters.
                    if (CampaignProvider.IsMovieScene(chapter) || CampaignProvider.IsRewardsScene(chapter))
                    {
                        continue;
                    }
                    if (chapter == scenario)
                    {
                        foundScenario = true;
                        break;
                    }
                    tempActIndex++;
                }
            }

            // Pads the first number to two digits and the second to three, so 12 and 7 give
            // "ch12_007". Larger values just widen the field.
            return string.Format("ch{0:00}_{1:000}", tempActIndex, index);
        }
    }
}
