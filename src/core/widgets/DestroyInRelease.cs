/*
 * Destroys the game object it is attached to when this component's Awake runs.
 */
using System;
using UnityEngine;
namespace core.widgets
{
    internal class DestroyInRelease : MonoBehaviour
    {
        private void Awake()
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }
    }
}
