/*
 * Shows a debug overlay that lists named timers for player 1, player 2 and the playmat, one cloned
 * Text row per line. Awake hides the prototype row and makes the canvas group invisible and
 * non-blocking. Start resolves the match and session data, and destroys the overlay when no cheat
 * definitions can be found. Each frame, Update fades the overlay in or out when the combined
 * session-initialized and ShowDebugTimers state changes. While the overlay is shown, Update
 * rebuilds the row strings and grows or shrinks the pool of Text rows to match them.
 */
using System.Collections.Generic;
using cardinal.match.data;
using cardinal.preferences;
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.session;
using UnityEngine;
using UnityEngine.UI;
using solnerex.core.cheats;

public class DebugTimers : MonoBehaviour
{
    [SerializeField]
    private Text prototype;

    [SerializeField]
    private CanvasGroup visibility;

    /// <summary>
    /// Pool of cloned rows; it is kept in the same order as items and resized to its length every
    /// visible frame.
    /// </summary>
    private readonly List<Text> renders = new List<Text>();

    private HydraMatchData match;
    private SessionProvider session;

    /// <summary>
    /// Starts false to match alpha 0 from Awake, so the first frame changes alpha only if the
    /// overlay should be visible.
    /// </summary>
    private bool previousEnabled;

    /// <summary>
    /// These stay null until the match is initialized, then are fetched once and reused; null also
    /// means no timer rows are listed yet.
    /// </summary>
    private NamedTimerData[] player1Timers;
    private NamedTimerData[] player2Timers;
    private NamedTimerData[] playmatTimers;

    private readonly List<string> items = new List<string>();

    private void Awake()
    {
        // The prototype is only a template, so it stays inactive and only its clones are shown.
        this.prototype.gameObject.SetActive(false);

        this.visibility.interactable = false;
        this.visibility.blocksRaycasts = false;
        this.visibility.alpha = 0;
    }

    private void Start()
    {
        Finder.FindOrThrow(out this.match);
        Finder.FindOrThrow(out this.session);

        // Without cheat definitions the overlay object removes itself, so Update never runs for
        // it.
        if (!Finder.TryFind<AllCheatDefinitions>())
        {
            GameObject.Destroy(this.gameObject);
        }
    }

    private void Update()
    {
        bool enabled = this.session.Initialized && Prefs.ShowDebugTimers;
        if (this.previousEnabled != enabled)
        {
            this.previousEnabled = enabled;
            if (enabled)
            {
                this.visibility.alpha = 1;
            }
            else
            {
                this.visibility.alpha = 0;
            }
        }

        if (enabled)
        {
            this.updateTimers();
        }
    }

    private void updateTimers()
    {
        this.items.Clear();

        // Before the match initializes, the only row is "LOADING..." because the timer arrays are
        // still null.
        if (!this.match.Initialized)
        {
            this.items.Add("LOADING...");
        }
        else
        {
            if (this.player1Timers == null)
            {
                this.player1Timers = this.match.Entities.Player1.Player.GetMany<NamedTimerData>();
                this.player2Timers = this.match.Entities.Player2.Player.GetMany<NamedTimerData>();
                this.playmatTimers = this.match.Entities.Playmat.GetMany<NamedTimerData>();
            }
        }

        if (this.player1Timers != null)
        {
            this.items.Add("Player 1");
            foreach (NamedTimerData timer in this.player1Timers)
            {
                this.items.Add(logTimer(timer));
            }

            this.items.Add("Player 2");
            foreach (NamedTimerData timer in this.player2Timers)
            {
                this.items.Add(this.logTimer(timer));
            }

            this.items.Add("Playmat");
            foreach (NamedTimerData timer in this.playmatTimers)
            {
                this.items.Add(this.logTimer(timer));
            }
        }

        // Surplus rows are removed from the end, then the prototype is cloned under this transform
        // until the counts match; two timers in each list gives 3 headers plus 6 rows, so 9 rows.
        while (this.renders.Count > this.items.Count)
        {
            int index = this.renders.Count - 1;
            Text text = this.renders[index];
            this.renders.RemoveAt(index);
            GameObject.Destroy(text.gameObject);
        }
        while (this.renders.Count < this.items.Count)
        {
            Text instance = GameObjectUtil.Instantiate(this.prototype, transform);
            instance.gameObject.SetActive(true);
            this.renders.Add(instance);
        }

        for (int index = 0; index < this.items.Count; index++)
        {
            this.renders[index].text = this.items[index];
        }
    }

    private string logTimer(NamedTimerData timer)
    {
        string row;
        if (!timer.Exists)
        {
            row = $"{timer.Name}: DNE";
        }
        else
        {
            // A running timer shows current seconds and rate with two decimals, for example "Name:
            // 3.50 d1.00"; a stopped one shows STOPPED, and a missing one is marked DNE.
            row = timer.Running ? $"{timer.Name}: {timer.CurrentSeconds:0.00} d{timer.Rate:0.00}" : $"{timer.Name}: STOPPED";
        }

        return row;
    }
}
