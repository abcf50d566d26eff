/*
 * Exception carrying the screen transform and camera involved alongside the message, so handlers
 * can inspect the offending pair.
 */
using System;
using UnityEngine;

namespace solnerex.core.camera
{
    public class ScreenOrientationException : Exception
    {
        public readonly Transform ScreenTransform;
        public readonly Camera Camera;

        public ScreenOrientationException(Transform screenTransform, Camera camera, string message) : base(message)
        {
            ScreenTransform = screenTransform;
            Camera = camera;
        }
    }
}
