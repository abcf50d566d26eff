/*
 * Loads a submenu texture through the required AssetBundleTexture each time the subscribed data
 * changes. A composition with a StoryRootComponent fills the path format with its StoryName; any
 * other data uses campaignImageString.
 */
using System;
using UnityEngine;
using solnerex.core;
using solnerex.core.account;
using cardinal.src.data;
using solnerex.core.ui.ugui.tooltips;
using cardinal.src.account;
using cardinal.src.stories;
using solnerex.core.commands;
using solnerex.core.progression;
using solnerex.core.data.composition;
using cardinal.src.stories.data;
using cardinal.src.assetBundles;

namespace cardinal.landing
{
	/// <summary>
	/// Selects and sets the submenu image of a story
	/// </summary>
	[RequireComponent(typeof(AssetBundleTexture))]
	public class StorySelectSubmenuImage: Subscriber
	{
		[SerializeField]
		string campaignImageString;

		[SerializeField]
		string path = "submenu_{0}_submenuimages_png";


		protected override void dataChanged()
		{
			AssetBundleTexture abT = GetComponent<AssetBundleTexture>();
			string path = this.path;
			StoryRootComponent story;

			if(data.TryGetOne(out story))
			{
				abT.LoadAsset(string.Format(path, story.StoryName).ToLower());
			}
			else
			{
				abT.LoadAsset(string.Format(path, campaignImageString).ToLower());
			}
		}
	}
}
