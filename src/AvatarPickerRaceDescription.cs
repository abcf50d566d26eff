/*
 * Shows the localized description of the selected race, cleared on start and rewritten on each
 * dirty update from a key built from the race value.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class AvatarPickerRaceDescription : VersionedSubscriber<SelectedRace>
{
    private Text description;

    protected override void start()
    {
        description = GetComponent<Text>();
        description.text = string.Empty;
    }

    protected override void dirtyUpdate()
    {
        description.text = L.LT(string.Format("avatars.races.{0}.description", model.Selected));
    }
}
