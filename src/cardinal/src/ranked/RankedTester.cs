/*
 * Steps a stored rank up or down with the arrow keys and plays the scene animation without a live
 * session. It removes itself when an initialized session exists. Otherwise it loads the table
 * saved by RankDefinition.ToFile on first use and builds the current rank from the serialized
 * progress or legend rank. After animating that rank, it writes the stepped values back for the
 * next press. The busy flag blocks new presses while an animation runs.
 */
using System;
using solnerex.core;
using System.Collections;
using solnerex.core.session;
using UnityEngine;
using solnerex.core.commands;

namespace cardinal.src.ranked
{
    public class RankedTester : MonoBehaviour
    {
        [SerializeField]
        private int starProgress;

        [SerializeField]
        private int legendRank = 1000;

        private RankDefinition ranks;
        private RankedScene scene;

        private bool busy;

        private void Start()
        {
            SessionProvider session;
            if (Finder.TryFind(out session) && session.Initialized)
            {
                Destroy(this);
            }
            else
            { 
                scene = Finder.FindOrThrow<RankedScene>();
                CommandUtil.Execute(HydraCameraFade.GetFadeFromBlack());
            }
            
        }

        private void Update()
        {
            if (!busy)
            {
                if (Input.GetKeyDown(KeyCode.UpArrow))
                {
                    StartCoroutine(animate(1));
                }
                else if (Input.GetKeyDown(KeyCode.DownArrow))
                {
                    StartCoroutine(animate(-1));
                }
            }
        }

        private IEnumerator animate(int mod)
        {
            busy = true;
            if (ranks == null)
            {
                try
                {
                    ranks = RankDefinition.FromFile();
                }
                catch
                {
                    Debug.LogError("You must log in at least once to use Offline Ranks");
                    Destroy(this);
                    yield break;
                }
            }

            uint starProgress = Convert.ToUInt32(this.starProgress);
            uint legendRank = Convert.ToUInt32(this.legendRank);

            IRank current;
            IRank next;

            // Only current is animated; next is only logged, and the stepped values are used on
            // the following key press.
            if (ranks.IsLegendaryRank(starProgress))
            {
                current = new LegendaryRank(legendRank);
                // mod flips the sign for legend ranks, so up on 1000 gives 999 and down gives
                // 1001.
                legendRank = this.mod(legendRank, mod, true);

                next = new LegendaryRank(legendRank);
            }
            else
            {
                current = ranks.GetConstellationRank(starProgress);
                starProgress = this.mod(starProgress, mod, false);
                if (ranks.IsLegendaryRank(starProgress))
                {
                    next = new LegendaryRank(legendRank);
                }
                else
                {
                    ConstellationRank rank = ranks.GetConstellationRank(starProgress);
                    // Moving up into a negative star count adds two more progress points. With
                    // table {0:100, 1:90, 2:80} and firstSerpentRank 1, progress 89 steps to 90
                    // (stars -1) and then to 92 (stars 1).
                    if (mod > 0 && rank.Stars < 0)
                    {
                        starProgress += 2;
                        next = ranks.GetConstellationRank(starProgress);
                    }
                    else
                    {
                        next = rank;
                    }
                }
            }

            yield return scene.Animate(current);
            this.starProgress = Convert.ToInt32(starProgress);
            this.legendRank = Convert.ToInt32(legendRank);
            busy = false;
            Debug.Log("Done animating " + RankUtil.RankToDebugString(next));
        }

        private uint mod(uint val, int mod, bool isLegendary)
        {
            if (isLegendary)
            {
                mod *= -1;
            }

            uint result;

            // Results that would fall below zero clamp to 0. For example, val 0 with step -1
            // returns 0, while val 5 with step -1 returns 4.
            if (mod < 0 && Mathf.Abs(mod) > val)
            {
                result = 0;
            }
            else
            {
                result = Convert.ToUInt32(val + mod);
            }

            return result;
        }
    }
}
