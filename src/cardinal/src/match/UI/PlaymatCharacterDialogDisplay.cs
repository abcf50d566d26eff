/*
 * Coroutine that finds a prefab by tag, instantiates it under this object, runs its dialog's Show
 * coroutine to the end, and then destroys the instance.
 */
using System.Collections;
using cardinal.src.dialogs;
using cardinal.src.prefabs;
using solnerex.core;
using UnityEngine;

namespace cardinal.src.match.UI
{
    public class PlaymatCharacterDialogDisplay : MonoBehaviour
    {
        public IEnumerator DisplayTaggedDialog (string dialogTag) 
        {
            TaggedPrefab taggedPrefab = Finder.FindOrThrow<TaggedPrefabLoader>().GetTaggedPrefab(new StringStruct(dialogTag));
            if (taggedPrefab != null)
            {
                var instance = GameObjectUtil.Instantiate(taggedPrefab, transform);
                var currentDialogToDisplay = instance.GetComponent<PlaymatCharacterDialog>();

                var display = currentDialogToDisplay.Show(dialogTag);
                // Passing each yielded value up lets the caller's coroutine wait on whatever the
                // dialog yields, so the instance is destroyed only after Show has finished.
                while (display.MoveNext())
                {
                    yield return display.Current;
                }
                Destroy(currentDialogToDisplay.gameObject);
            }
            else
            {
                // A missing tag is only logged. The coroutine then ends without yielding anything.
                Debug.LogError("Couldn't find a tagged in resources with the tag " + dialogTag);
            }
        }
    }
}
