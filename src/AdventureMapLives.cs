/*
 * While the selected adventure is playing, shows one life icon per remaining map life and one
 * defeat icon per recorded loss. In any other state it hides the whole panel, re-checking the
 * provider every frame.
 */
using cardinal.adventure;
using UnityEngine;
using UnityEngine.UI;

public class AdventureMapLives : MonoBehaviour
{
    [SerializeField] private GameObject[] lives;
    [SerializeField] private GameObject[] defeats;
    [SerializeField] private GameObject root;

    private AdventureProvider adventureProvider;

    private void Awake()
    {
        root.SetActive(false);
    }

    private void Start()
    {
        adventureProvider = solnerex.core.Finder.FindOrThrow<AdventureProvider>();
    }

    private void Update()
    {
        var adventure = adventureProvider.SelectedAdventure;
        if (adventure.State == AdventureModel.States.Playing)
        {
            root.SetActive(true);
            updateLives(adventure.PlayingModel.Map.LivesRemaining);
            updateDefeats(adventure.Losses);
        }
        else
        {
            root.SetActive(false);
        }
    }

    private void updateLives(int lifeCount)
    {
        // Icon i is active when i < count. With 2 lives and 3 icons, icons 0 and 1 are on and icon
        // 2 is off. A count at or above the array length turns every icon on.
        for (int i = 0; i < lives.Length; ++i)
        {
            lives[i].SetActive(i < lifeCount);
        }
    }

    private void updateDefeats(int defeatCount)
    {
        for (int i = 0; i < defeats.Length; ++i)
        {
            defeats[i].SetActive(i < defeatCount);
        }
    }
}
