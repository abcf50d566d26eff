/*
 * Keeps the camera's pixel rectangle at an aspect ratio between WideX:WideY and NarrowX:NarrowY by
 * centering it with black bars. Update is empty, so the rectangle changes only when another
 * component calls UpdateViewport, which does work once per Time.time in play mode and only when
 * the screen ratio changed.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class CameraResolutionControl : MonoBehaviour
{
	public static int WideX = 16;

	public static int WideY = 9;

	public static int NarrowX = 16;

	public static int NarrowY = 10;

	private Camera _cam;

	private float lastRatio;

	private float lastUpdate = -1;

	private float MaxWidth
	{
		get
		{
			return (float)WideX / WideY;
		}
	}

	private float MinWidth
	{
		get
		{
			return (float)NarrowX / NarrowY;
		}
	}

	private Camera cam
	{
		get
		{
			if (_cam == null)
				_cam = GameObjectUtil.GetComponentOrThrow<Camera>(gameObject);
			return _cam;
		}
	}

	void Update()
	{
	}

	public void UpdateViewport()
	{
		if (enabled)
		{
			if (lastUpdate != Time.time || !Application.isPlaying)
			{
				float ratio = (float)Screen.width / Screen.height;
				if (ratio != lastRatio)
				{
					GL.Clear(false, true, Color.black);
					lastRatio = ratio;
					// Too wide: for 2560x1080 (ratio about 2.37 against 16/9), width = 16/9 * 1080
					// = 1920 and offset = (2560 - 1920) / 2 = 320.
					if (ratio > MaxWidth)
					{
						float width = MaxWidth * Screen.height;
						float offset = (Screen.width - width) * .5f;
						cam.pixelRect = new Rect(offset, 0, width, Screen.height);
					}
					else if (ratio < MinWidth)
					{
						// Too narrow: for 1024x768 (ratio 1.33 against 1.6), height = 1024 / 1.6 =
						// 640 and offset = (768 - 640) / 2 = 64.
						float height = Screen.width / MinWidth;
						float offset = (Screen.height - height) * .5f;
						cam.pixelRect = new Rect(0, offset, Screen.width, height);
					}
					else
					{
						cam.pixelRect = new Rect(0, 0, Screen.width, Screen.height);
					}
				}
				lastUpdate = Time.time;
			}
		}
	}
}
