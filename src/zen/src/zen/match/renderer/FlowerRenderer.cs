/*
 * Renders a flower entity: its petal count, a Winner flag, and per-colour guardian totals summed
 * over owned children. Colours hold display slots in colorOrder, so a colour keeps its slot while
 * it stays present. When the flower is won, only the colours tied for the most guardians remain.
 * The GainGuardian trigger fires for a slot whose colour is new or whose total grew since the
 * previous update.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement.configData;
using solnerex.core.rendererManagement;
using solnerex.core.match;
using solnerex.core.match.selection;
using solnerex.core.data;
using src.match.renderManagement.flavoredRenderProvider;
using UnityEngine.UI;
using zen.enums;
using zen.attributes;

namespace zen.src.zen.match.renderer {
    public class FlowerRenderer : VersionedSubscriber<TriggeredComponent> {
        private MatchData matchData;
        
        [SerializeField]
        private Sprite[] iconSprites = null;
        [SerializeField]
        private Text petalCount = null;
        [SerializeField]
        private Animator backer = null;
        [SerializeField]
        private Image[] guardianIcons = null;
        [SerializeField]
        private Image[] winnerIcons = null;
        [SerializeField]
        private Text[] guardianCounts = null;

        /// <summary>
        /// Display slot order. Colours join at the end when they appear and leave when they vanish,
        /// so later colours shift down. For example, [0, 2] becomes [0, 2, 1] when colour 1
        /// appears, and [2, 1] when colour 0 then leaves.
        /// </summary>
        List<int> colorOrder = new List<int>{};

        /// <summary>
        /// Totals from the previous update, kept only to detect new or growing colours.
        /// </summary>
        Dictionary<int, int> previousInfluence = new Dictionary<int, int>();
        Dictionary<int, int> influence = new Dictionary<int, int>();

        protected override void start() {
            base.start();
            
            matchData = Finder.FindOrThrow<MatchData>();
        }
        
        protected override void dirtyUpdate() {
            previousInfluence.Clear();
            // The copy must happen before clearing, because influence is rebuilt from scratch
            // below.
            foreach (var pair in influence) previousInfluence[pair.Key] = pair.Value;
            influence.Clear();
            
            int petals = Model.GetOne<EntityComponent>().GetAttribute<int?>(LotusAttributes.NumberOfPetals).Value.Value;
            petalCount.text = petals.ToString();
            
            foreach (EntityComponent child in Model.GetOne<EntityComponent>().Children) {
                if (child.OwningPlayerID != null) {
                    int color = (int)matchData.Entities.PlayersByAccountID[child.OwningPlayerID].GetOne<PlayerData>().Color;
                    if (!influence.ContainsKey(color)) influence[color] = 0;
                    influence[color] += child.GetAttribute<int?>(LotusAttributes.NumberOfGuardians).Value.Value;
                }
            }

            // Won needs the number of Petal-type children to equal NumberOfPetals exactly, so
            // having more Petal children than that does not count as a win.
            bool won = Model.GetOne<EntityComponent>().Children.Count(a=>a.GetAttribute<CardTypes?>(LotusAttributes.CardType).Value == CardTypes.Petal) == petals;
            backer.SetBool("Winner", won);

            if (won) {
                // Ties survive: totals of 3, 3 and 1 keep both 3s, so Guardians becomes 2.
                float max = influence.Select(a=>a.Value).Max();
                for (int i = 0; i < 4; i++)
                {
                    if (influence.ContainsKey(i) && influence[i] < max) {
                        influence.Remove(i);
                    }
                }
            }

            backer.SetInteger("Guardians", influence.Count());

            // The loops here cover colour values 0 to 3 only.
            for (int color = 0; color < 4; color++) {
                if (influence.ContainsKey(color) && !colorOrder.Contains(color)) {
                    colorOrder.Add(color);
                } else if (!influence.ContainsKey(color) && colorOrder.Contains(color)) {
                    colorOrder.Remove(color);
                }
            }

            for (int color = 0; color < 4; color++)
            {
                if (influence.ContainsKey(color))
                {
                    int index = colorOrder.IndexOf(color);
                    
                    if (!previousInfluence.ContainsKey(color) || previousInfluence[color] < influence[color]) {
                        backer.SetTrigger("GainGuardian" + index);    
                    } 
                    
                    guardianIcons[index].gameObject.SetActive(true);
                    winnerIcons[index].gameObject.SetActive(true);
                    guardianCounts[index].gameObject.SetActive(true);
                    guardianIcons[index].sprite = iconSprites[color];
                    winnerIcons[index].sprite = iconSprites[color];
                    guardianCounts[index].text = influence[color].ToString();
                }
            }
            // Hides the slots past the number of present colours. winnerIcons must be at least as
            // long as the shorter of the other two arrays.
            for (int i = colorOrder.Count; i < guardianIcons.Count() && i < guardianCounts.Count(); i++)
            {
                guardianIcons[i].gameObject.SetActive(false);
                winnerIcons[i].gameObject.SetActive(false);
                guardianCounts[i].gameObject.SetActive(false);
            }
        }
    }
}
