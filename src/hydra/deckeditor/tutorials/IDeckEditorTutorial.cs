/*
 * Takes a deck editor request and returns a Unity coroutine through an out parameter.
 */
using UnityEngine;
namespace hydra.deckeditor.tutorials
{
    public interface IDeckEditorTutorial
    {
        void EndorseRequest(DeckEditorRequest request, out UnityEngine.Coroutine coroutine);
    }
}
