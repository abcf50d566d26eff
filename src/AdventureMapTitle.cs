/*
 * At Start, sets the label to the localized title for the selected adventure mode. The label stays
 * empty if no mode is selected or the mode matches none of Quest, Conquest and Chaos.
 */
using cardinal.adventure;
using cardinal.src.util;
using solnerex.core;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class AdventureMapTitle : MonoBehaviour
{
    [SerializeField] string questTitle;
    [SerializeField] string conquestTitle;
    [SerializeField] string chaosTitle = "adventure.chaos.title";
    private Text label;

    private AdventureProvider adventure;

    void Awake()
    {
        GameObjectUtil.GetComponentOrThrow(this, out label);
        // Cleared here so no design-time text shows before Start picks a title, or if it picks
        // none.
        label.text = string.Empty;
    }

    void Start()
    {
        adventure = Finder.FindOrThrow<AdventureProvider>();

        if (adventure.SelectedMode != null)
        {
            switch(adventure.SelectedMode.GetValueOrDefault())
            {
                case AdventureModes.Quest:
                    label.text = L.LT(questTitle);
                    break;
                case AdventureModes.Conquest:
                    label.text = L.LT(conquestTitle);
                    break;
                case AdventureModes.Chaos:
                    label.text = L.LT(chaosTitle);
                    break;
            }
        }
    }
}
