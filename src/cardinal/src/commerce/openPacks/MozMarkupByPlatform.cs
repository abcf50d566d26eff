/*
 * Answers HangersOnly from an inspector table keyed by platform. The first entry whose platform
 * equals the current one decides, and no match or an empty table gives false. The table is scanned
 * on every read.
 */
using UnityEngine;

namespace cardinal.src.commerce.openPacks
{
    using cardinal.src.cardsScreen;
    using solnerex.core.platform;

    public class MozMarkupByPlatform : MonoBehaviour, IMozMarkup
    {
        [System.Serializable]
        struct MarkupInfo
        {
            [SerializeField, PlatformProperty]
            public uint Platform;
            [SerializeField]
            public bool HangersOnly;
        }

        [SerializeField]
        MarkupInfo[] markupConfigs;

        public bool HangersOnly
        {
            get
            {
                bool result = false;
                for (int i = 0; i < markupConfigs.Length; i++)
                {
                    // Later entries for the same platform are ignored.
                    if (markupConfigs[i].Platform == PlatformUtil.CurrentPlatform)
                    {
                        result = markupConfigs[i].HangersOnly;
                        break;
                    }
                }
                return result;
            }
        }
    }
}
