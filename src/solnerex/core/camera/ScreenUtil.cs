/*
 * ValidateScreenTransform always returns null, meaning no error message. The exception type
 * carries the transform and camera that a screen orientation problem concerns.
 */
using solnerex.core;

using UnityEngine;

namespace solnerex.core.camera {
	public static class ScreenUtil {

		public static string ValidateScreenTransform(Transform transform, Camera camera) {
			string errorMsg = null;
			return errorMsg;
		}
	}

	public class ScreenOrientationException : System.Exception {

		public readonly Transform ScreenTransform;
		public readonly Camera Camera;
		public ScreenOrientationException(Transform screenTransform, Camera camera, string message) : base(message) {
			ScreenTransform = screenTransform;
			Camera = camera;
		}
	}
}
