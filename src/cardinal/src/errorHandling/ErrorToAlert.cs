/*
 * ErrorLog pairs a localization key with an ErrorInfo. ErrorToAlert drains the shared ErrorQueue
 * on each frame. It logs each entry and any attached exception, then queues an alert whose message
 * is the localized key and whose only button is OK.
 */
using System;
using solnerex.core.alerts;
using solnerex.core;
using UnityEngine;

namespace cardinal.src.errorHandling {
	public struct ErrorLog {
		public string Key;
		public ErrorInfo Error;

		public ErrorLog(string key, ErrorInfo error) {
			Key = key;
			Error = error;
		}

		public override string ToString() {
			// The error code is passed along with the key, so the localized text can include it.
			return L.LT(Key, Error.Code);
		}
	}

	public class ErrorQueueAlert : Alert {
		public ErrorQueueAlert(ErrorLog error) : base(
			new solnerex.core.localization.LocalizedString(error.Key, error.Error.Code),
			new solnerex.core.localization.LocalizedString("common.dialog.ok")
		) {}
	}

	public class ErrorToAlert : MonoBehaviour {
		private ErrorQueue errors;
		private AlertQueue alerts;

		private void Start() {
			Finder.FindOrThrow(out errors);
			Finder.FindOrThrow(out alerts);
		}

		private void Update() {
			// The whole queue is drained in a single frame, producing one alert per error.
			while (errors.Count > 0) {
				var error = errors.Dequeue();

				Debug.LogError(error.ToString());

				if (error.Error.Exception != null) {
					Debug.LogException(error.Error.Exception);
				}

				alerts.Enqueue(
					new ErrorQueueAlert(error)
				);
			}
		}
	}
}
