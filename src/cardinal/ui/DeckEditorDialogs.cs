/*
 * Scene component that holds three inspector-assigned dialog prefabs, for one and many soul traps
 * and one soul summon, and exposes them through read-only properties. The static Find locates the
 * instance through Finder.FindOrThrow.
 */
using solnerex.core;
using UnityEngine;

using cardinal.src.dialogs;
namespace cardinal.ui
{
    public sealed class DeckEditorDialogs : MonoBehaviour
    {
        [SerializeField]
        Dialog trapOnePrefab;

        [SerializeField]
        Dialog trapManyPrefab;

        [SerializeField]
        Dialog summonOnePrefab;

        public Dialog SoulTrapOnePrefab
        {
            get { return trapOnePrefab; }
        }

        public Dialog SoulTrapManyPrefab
        {
            get { return trapManyPrefab; }
        }

        public Dialog SoulSummonOnePrefab
        {
            get { return summonOnePrefab; }
        }

        public static DeckEditorDialogs Find()
        {
            return Finder.FindOrThrow<DeckEditorDialogs>();
        }
    }
}
