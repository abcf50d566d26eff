using System;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.ui
{
	[RequireComponent(typeof (Text))]
	public class ClockDisplay : MonoBehaviour
	{
		private Text displayText;

		private void Awake()
		{
			displayText = GetComponent<Text>();
		}

		private DateTime _currentTime;
		private DateTime currentTime
		{
			set
			{
				//Should only update once every minute (but do it more often in case someone changes their timezone
				if (_currentTime.Minute != value.Minute || _currentTime.Hour != value.Hour)
				{
					_currentTime = value;
					displayText.text = solnerex.core.DeviceTime.GetDeviceTimeString();
				}
			}
		}

		private void Update()
		{
			currentTime = DateTime.Now;
		}
	}
}
