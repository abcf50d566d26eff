/*
 * Editor logger that shows each message as a line of text on a screen-space overlay canvas. The
 * canvas is created by the first Log after it goes missing, with a 1920x1080 reference resolution,
 * a top-left vertical layout and a tinted background. Disabling, destroying or Clear removes the
 * canvas, so the next Log starts a fresh, empty list.
 */
using UnityEngine;
using UnityEngine.UI;
using solnerex.core.logging;
using Debug = UnityEngine.Debug;

namespace cardinal.src.ui
{
	public class OverlayLogging : MonoBehaviour, IEditorLogger
	{
		[SerializeField]
		private Text textPrototype;
		private Canvas canvas;

		[SerializeField]
		private Color bgColor = Color.white * 0.5f,
				defaultColor = Color.white,
				warnColor = Color.yellow,
				errColor = Color.red;

		private void Awake()
		{
			// The prototype is only a template; Log activates each clone.
			textPrototype.gameObject.SetActive(false);
		}

		private void OnDisable()
		{
			destroyCanvas();
		}
		
		private void OnDestroy()
		{
			destroyCanvas();
		}

		private void assertCanvas()
		{
			if (canvas == null)
			{
				GameObject canvasObj = new GameObject("Overlay Logging");
				canvas = canvasObj.AddComponent<Canvas>();
				canvas.renderMode = RenderMode.ScreenSpaceOverlay;
				canvasObj.AddComponent<PersistOnLoad>();
				
				CanvasScaler scaler = canvasObj.AddComponent<CanvasScaler>();
				scaler.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
				// A match value of 1 scales by screen height.
				scaler.matchWidthOrHeight = 1;
				scaler.referenceResolution = new Vector2(1920, 1080);

				VerticalLayoutGroup layout = canvasObj.AddComponent<VerticalLayoutGroup>();
				layout.childForceExpandHeight = false;
				layout.childForceExpandWidth = true;
				layout.childAlignment = TextAnchor.UpperLeft;

				Image bg = canvasObj.AddComponent<Image>();
				bg.color = bgColor;
			}
		}

		private void destroyCanvas()
		{
			if (canvas != null)
			{
				
				Destroy(canvas.gameObject);
				canvas = null;
			}
		}

		public void Log(LogType level, string s)
		{
			assertCanvas();
			
			var text = GameObjectUtil.Instantiate(textPrototype, canvas.transform);
			text.gameObject.SetActive(true);
			
			// Errors, exceptions and asserts share the bold error colour; warnings are bold in the
			// warning colour; plain logs and any other type use the normal default colour.
			switch (level)
			{
				case LogType.Error:
				case LogType.Exception:
				case LogType.Assert:
					text.color = errColor;
					text.fontStyle = FontStyle.Bold;
					break;

				case LogType.Warning:
					text.color = warnColor;
					text.fontStyle = FontStyle.Bold;
					break;

				case LogType.Log:
				default:
					text.color = defaultColor;
					text.fontStyle = FontStyle.Normal;
					break;
			}

			text.text = s;
		}

		public void Log(LogType level, string s, params object[] args)
		{
			Log(level, string.Format(s, args));
		}

		public void Clear()
		{
			destroyCanvas();
		}
	}
}
