/*
 * Forwards DoOutro calls to an outro UnityEvent whose listeners are set in the inspector.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Assertions;
using JsonFx.Json;

using solnerex.core;
using solnerex.core.animation;
using solnerex.core.commands;

namespace cardinal.src.openpack
{
    public class PackRenderer : MonoBehaviour
    {
        [SerializeField]
        private UnityEvent onOutro = new UnityEvent();

        public void DoOutro()
        {
            onOutro.Invoke();
        }
    }
}
