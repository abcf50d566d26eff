/*
 * Turns an IRank, either a legend place or a constellation with stars, into an ordering, numbers,
 * localization keys and enum values, and counts the days left in a season. Each rank method checks
 * null first, then IsLegend, then casts to LegendaryRank or ConstellationRank, so a rank whose
 * IsLegend value does not match its concrete type throws InvalidCastException. The methods keep no
 * state. RankToDebugString builds on RankToName, and RankToNumber builds on IntForRank.
 */
using System;

using solnerex.core.session;
using solnerex.core.wargServer;
using solnerex.core.util;
using solnerex.core.localization;

using hydra.attributes;

using UnityEngine;
using cardinal.src.ranked.messages.incoming;
using cardinal.src.ranked.messages.outgoing;
using cardinal.src.ranked.messages;

namespace cardinal.src.ranked
{
    /// <summary>
    /// Ordering, naming and localization keys for both kinds of rank.
    /// </summary>
    public static class RankUtil
    {
        /// <summary>
        /// Values line up with constellation indices, with 0 for legend.
        /// </summary>
        public enum ConstellationNames
        {
            /// <summary>
            /// INVALID is only produced by RankToConstellationName, when it is given a null rank.
            /// </summary>
            INVALID = -1,
            Legend = 0,
            Thief = 1,
            Atronach = 2,
            Tower = 3,
            Lady = 4,
            Warrior = 5,
            Apprentice = 6,
            Steed = 7,
            Shadow = 8,
            Mage = 9,
            Lord = 10,
            Lover = 11,
            Ritual = 12

        }

        /// <summary>
        /// Legend sorts above any constellation, null below anything; otherwise a smaller place or
        /// constellation number ranks higher, then more stars.
        /// </summary>
        public static int Compare(IRank a, IRank b)
        {
            int result;
            // Two nulls are caught here as the same reference and give 0, so the null branches
            // below only ever see one null.
            if (ReferenceEquals(a, b))
            {
                result = 0;
            }
            else if (ReferenceEquals(a, null))
            {
                // A null first argument sorts below any real rank, and the branch below mirrors
                // this for a null second argument.
                result = -1;
            }
            else if (ReferenceEquals(b, null))
            {
                result = 1;
            }
            else
            {
                // false comes before true, so legend compares as greater.
                result = a.IsLegend.CompareTo(b.IsLegend);
                if (result == 0)
                {
                    if (a.IsLegend)
                    {
                        // Both ranks have the same IsLegend value at this point, so each one is
                        // cast to the same concrete type.
                        LegendaryRank l1 = (LegendaryRank)a;
                        LegendaryRank l2 = (LegendaryRank)b;
                        // Reversed operands: place 1 compares greater than place 5.
                        result = l2.LegendRank.CompareTo(l1.LegendRank);
                    }
                    else
                    {
                        ConstellationRank c1 = (ConstellationRank)a;
                        ConstellationRank c2 = (ConstellationRank)b;
                        // The operands are reversed so that a lower constellation number ranks
                        // higher. For example, constellation 3 with 2 stars against constellation
                        // 5 with 4 stars gives 5.CompareTo(3), which is positive, so constellation
                        // 3 wins even though it has fewer stars.
                        result = c2.Constellation.CompareTo(c1.Constellation);
                        if (result == 0)
                        {
                            // Stars are only compared when the constellations are equal, and in
                            // normal order, so 4 stars beat 2.
                            result = c1.Stars.CompareTo(c2.Stars);
                        }
                    }
                }
            }
           
            return result;
        }

        /// <summary>
        /// The localized key takes the place number as its argument.
        /// </summary>
        public static LocalizedString RankToDisplayString(LegendaryRank rank)
        {
            return new LocalizedString("rank.legendary", rank.LegendRank);
        }

        public static string RankToDebugString(this IRank rank)
        {
            string result;

            if (rank == null)
            {
                result = null;
            }
            else if (rank.IsLegend)
            {
                // A legend rank reads as its localized name followed by "#" and the place number.
                // For example, place 4 ends in "#4".
                result = String.Format("{0} #{1}", RankToName(rank), ((LegendaryRank)rank).LegendRank);
            }
            else
            {
                result = String.Format("{0} w {1} Stars", RankToName(rank), ((ConstellationRank)rank).Stars);
            }

            return result;
        }

        /// <summary>
        /// Returns the legend place or the constellation number; null gives 0.
        /// </summary>
        public static uint IntForRank(IRank rank)
        {
            if (rank == null)
            {
                return 0;
            }
            else if (rank.IsLegend)
            {
                // The result does not say which kind of rank it came from: legend place 3 and
                // constellation 3 both return 3.
                return ((LegendaryRank)rank).LegendRank;
            }
            else
            {
                return ((ConstellationRank)rank).Constellation;
            }
        }

        public static string RankToNumber(this IRank rank)
        {
            string result;
            if (rank == null)
            {
                result = null;
            }
            else if (rank.IsLegend)
            {
                // A legend number goes through a localized template that takes the place as its
                // argument, while a constellation number below is plain digits.
                result = L.LT("ranked.legend.nowords", IntForRank(rank));
            }
            else
            {
                result = String.Format("{0}", IntForRank(rank));
            }
            return result;
        }

        /// <summary>
        /// This shares its legend key with RankToNameNoNumbers and differs from it only in the
        /// constellation key.
        /// </summary>
        public static LocalizedString RankToName(this IRank rank)
        {
            LocalizedString result;
            if (rank == null)
            {
                result = null;
            }
            else if (rank.IsLegend)
            {
                result = new LocalizedString("ranked.title.legend");
            }
            else
            {
                ConstellationRank constellationRank = (ConstellationRank)rank;
                // Builds the key from the constellation number, for example constellation 3 gives
                // "ranked.title.constellation3".
                result = new LocalizedString(String.Format("ranked.title.constellation{0}", constellationRank.Constellation));
            }

            return result;
        }

        public static LocalizedString RankToNameNoNumbers(IRank rank)
        {
            LocalizedString result;
            if (rank == null)
            {
                result = null;
            }
            else if (rank.IsLegend)
            {
                result = new LocalizedString("ranked.title.legend");
            }
            else
            {
                ConstellationRank constellationRank = (ConstellationRank)rank;
                // The key gets a "nonumbers" suffix. For example, constellation 3 gives
                // "ranked.title.constellation3nonumbers".
                result = new LocalizedString(String.Format("ranked.title.constellation{0}nonumbers", constellationRank.Constellation));
            }

            return result;
        }


        public static LocalizedString RankToTooltip(IRank rank)
        {
            LocalizedString result;

            if (rank == null)
            {
                result = null;
            }

            else if (rank.IsLegend)
            {
                // Only the legend tooltip passes an argument, the place. Constellation tooltips
                // below are built from the key alone.
                result = new LocalizedString("ranked.tooltip.legend", ((LegendaryRank)rank).LegendRank);
            }
            else
            {
                ConstellationRank constellationRank = (ConstellationRank)rank;
                result = new LocalizedString(String.Format("ranked.tooltip.constellation{0}", constellationRank.Constellation));
            }

            return result;
        }

        public static ConstellationNames RankToConstellationName(this IRank rank)
        {
            ConstellationNames result = ConstellationNames.INVALID;

            if (rank != null)
            {
                if (rank.IsLegend)
                {
                    // Legend maps to the enum value 0, which matches its slot in the constellation
                    // numbering.
                    result = ConstellationNames.Legend;
                }
                else
                {
                    ConstellationRank constellationRank = (ConstellationRank)rank;
                    // No range check; numbers above 12 cast to values not named in the enum.
                    result = (ConstellationNames)(constellationRank.Constellation);
                }
            }

            return result;
        }

        /// <summary>
        /// Subtracting the server time from the rollover time gives a span whose total days are
        /// rounded up. For example, 1.2 days remaining returns 2, and 0.1 days returns 1.
        /// </summary>
        public static int CalculateDaysUntilEndOfSeason(SessionProvider session, WargTime nextRollover)
        {
            // Rounded up so any remaining part of a day counts as one; once past rollover it turns
            // zero or negative.
            return Mathf.CeilToInt((float)(nextRollover - session.Session.ServerTimeNow()).TotalDays);
        }
    }
}
