/*
 * Localized text with format arguments: assigning Arguments renders it again at once, while a new
 * LocaleKey takes effect only at the next localize call.
 */
using UnityEngine;
using cardinal.src.ui;
using solnerex.core.localization;

namespace cardinal.ui
{
	class FormattedTextLocalizer : TextLocalizer
	{
		[SerializeField]
		private string[] arguments;
		
		public string[] Arguments
		{
			get { return arguments; }
			set
			{
				arguments = value;
				localize();
			}
		}

		public string LocaleKey
		{
			get { return localeKey; }
			set { localeKey = value; }
		}

		override public void localize()
		{
			textField.text = L.LT(localeKey, arguments);
		}
	}
}
