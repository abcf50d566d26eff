/*
 * Runs SubmitAction when editing of its InputField ends while Return was pressed that frame, or on
 * a mobile platform when the frame's typed input holds a newline. After that it clears the text if
 * clearText is set. Editing that ends any other way, such as by clicking away, does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace cardinal.ui
{
	public class SubmitOnEnter : MonoBehaviour
	{

		InputField input;

		[SerializeField]
		UnityEvent SubmitAction = null;

        [SerializeField]
        bool clearText = true;

		public SubmitOnEnter()
		{
		}

		// Use this for initialization
		void Start()
		{
			input = GetComponent<InputField>();
            input.onEndEdit.AddListener(handleSubmit);
		}

		void OnDestroy()
		{
			if (input != null)
                input.onEndEdit.RemoveListener(handleSubmit);
		}

		void handleSubmit(string finalText)
		{
			if (Input.GetKeyDown(KeyCode.Return) || (Application.isMobilePlatform && Input.inputString.Contains("\n")))
			{
				// Call the callback
				SubmitAction.Invoke();

                if (clearText)
                    input.text = string.Empty;
			}
		}
	}
}
