/*
 * Binds a video settings panel to a VideoSettingsData model. Whenever the model changes, it
 * rebuilds the windowed toggle and the quality and resolution dropdowns from it, and user changes
 * to those controls write back into the model. PopupMenuTranslator objects map between dropdown
 * strings and values; modelChanged recreates them and the selection handlers read them, so a
 * selection relies on modelChanged having run first. Resolution choices are the full-screen modes
 * at least 1024 wide, trimmed and ordered by sortResolutionList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using zen.src.preferences;
using solnerex.core.ui.ugui;
using solnerex.core.video;
using hydra.enums;
using UnityEngine;
using UnityEngine.UI;
using Toggle=UnityEngine.UI.Toggle;

namespace cardinal.src.ui
{
	public class VideoSettingsRender : Subscriber<VideoSettingsData>
	{
		[SerializeField]
		private Toggle windowedToggle = null;
		[SerializeField]
		private BasicComboBox resolutionDropdown = null;
		/// <summary>
		/// The cap is checked before each add, so the filling passes can reach one more than this
		/// value, and the native-aspect modes are all kept even if they exceed it.
		/// </summary>
		[SerializeField]
		private int resolutionCountMax = 8;
		[SerializeField]
		private BasicComboBox qualityDropdown = null;

		/// <summary>
		/// Both comparers defer to the types' own Equals and GetHashCode and are handed to the
		/// translators for matching values.
		/// </summary>
		public static EqualityComparer<QualitySetting> QualityComparer = new QEComparer();
		private class QEComparer : EqualityComparer<QualitySetting>
		{
			public override int GetHashCode(QualitySetting obj) { return obj.GetHashCode(); }
			public override bool Equals(QualitySetting x, QualitySetting y) { return x.Equals(y); }
		}

		public static EqualityComparer<ScreenResolution> ResolutionComparer = new ResComparer();
		private class ResComparer : EqualityComparer<ScreenResolution>
		{
			public override int GetHashCode(ScreenResolution obj) { return obj.GetHashCode(); }
			public override bool Equals(ScreenResolution x, ScreenResolution y) { return x.Equals(y); }
		}

		private PopupMenuTranslator<QualitySetting> qualityTranslate;
		private PopupMenuTranslator<ScreenResolution> resolutionTranslate;

		protected override void start()
		{
			base.start();
			resolutionDropdown.onSelectChanged.AddListener( resolutionSelectionChanged );
			qualityDropdown.onSelectChanged.AddListener( qualitySelectionChanged );
		}
		private void resolutionSelectionChanged( int newIndex )
		{
			// The index is mapped to its displayed string and then to its value, so this relies on
			// the dropdown items matching resolutionTranslate.Strings in order.
			model.Resolution = resolutionTranslate.StringToValue( resolutionTranslate.Strings[ newIndex ] );

			//fullscreen only allows the native aspect ratio
			bool native = model.Resolution.Aspect == ScreenResolution.Native.Aspect;
			// For example, on a 16:9 native display, choosing 1280x1024 hides the windowed toggle.
			windowedToggle.gameObject.SetActive( native );
		}

		private void qualitySelectionChanged( int newIndex )
		{
			model.Quality = qualityTranslate.StringToValue( qualityTranslate.Strings[ newIndex ] );
		}

		protected override void modelChanged()
		{
			windowedToggle.isOn = model.Windowed;

			var qualities = new List<QualitySetting>( EnumUtil.Values<QualitySetting>() );
			qualityTranslate = new PopupMenuTranslator<QualitySetting>( qualities, EnumUtil.LocalizeValue<QualitySetting>, QualityComparer, Prefs.Quality.Default );

			var resolutions = new List<ScreenResolution>( ScreenResolution.FullScreens );
			// Modes narrower than 1024 pixels are dropped before sorting, so an 800x600 mode never
			// appears.
			resolutions.RemoveAll( res => res.Width < 1024 );
			resolutionTranslate = new PopupMenuTranslator<ScreenResolution>( this.sortResolutionList( resolutions ), resolutionString, ResolutionComparer, Prefs.Screen.Default.Resolution );

			// The model's current values choose the selected entry in each dropdown.
			resolutionDropdown.SetItems( resolutionTranslate.Strings, resolutionTranslate.ValueToString( model.Resolution) );

			qualityDropdown.SetItems( qualityTranslate.Strings, qualityTranslate.ValueToString( model.Quality ) );
		}

		public void ToggleChanged( bool newValue )
		{
			// Reads the toggle's state directly rather than the newValue argument.
			model.Windowed = windowedToggle.isOn;
		}

		private List<ScreenResolution> sortResolutionList(List<ScreenResolution> resolutionCandidates)
		{
			// Fill order: every native-aspect mode first, then 16:9 modes not yet included. For
			// example, with 3 native modes and a cap of 8, 16:9 modes are added until the count
			// reaches 9.
			List<ScreenResolution> result = resolutionCandidates.Where(resolution => resolution.Aspect == ScreenResolution.Native.Aspect).ToList();

			foreach(ScreenResolution resolution in resolutionCandidates)
			{
				if(result.Count > resolutionCountMax)
				{
					break;
				}

				if(!result.Contains(resolution) && ScreenResolutionUtil.Is16By9(resolution.Width, resolution.Height))
				{
					result.Add(resolution);
				}
			}

			// A last pass tops up from any remaining mode under the same cap, so it adds nothing
			// once the 16:9 pass has already passed the cap.
			foreach(ScreenResolution resolution in resolutionCandidates)
			{
				if(result.Count > resolutionCountMax)
				{
					break;
				}

				if(!result.Contains(resolution))
				{
					result.Add(resolution);
				}
			}

			// The final order is by width alone; OrderBy is stable, so modes of equal width keep
			// their fill order.
			List<ScreenResolution> sortedResult = result.OrderBy(resolution => resolution.Width).ToList();
			return sortedResult;
		}

		private static string resolutionString( ScreenResolution resolution )
		{
			// The localized format string receives the width as {0} and the height as {1}.
			string format = L.LT( "settings.dialog.video.resolutionFormat" );
			string result = String.Format( format, resolution.Width, resolution.Height );
			return result;
		}
	}
}
