/*
 * Displays one glossary term as title text, description text and an icon. The icon stays
 * transparent from Awake until a term is assigned. Icon names beginning with glossaryIcons are
 * split into a sprite-sheet name and an index, and the sheet is loaded from Resources under
 * Glossary/. Any other non-empty name is loaded through the AssetBundleTexture with the
 * {0}_glossary_png pattern.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using cardinal.src.assetBundles;
using solnerex.core.data;

namespace cardinal.src.glossary
{
	internal class GlossaryTermRenderer : MonoBehaviour, IView<GlossaryTermData>, IGameObject
	{
		[SerializeField]
		private Text term;
		[SerializeField]
		private Text description;
		[SerializeField]
		private Image icon;
		[SerializeField]
		private AssetBundleTexture abt;
		
		private GlossaryTermData model;
		
		private string assetUID = "{0}_glossary_png";
		
		public GlossaryTermData Model
		{
			get { return model; }
			set
			{
				// Assigning the same term reference again does nothing; only a different term
				// reloads the icon and the texts.
				if (model != value)
				{
					model = value;
					modelChanged();
				}
			}
		}
		
		private void Awake()
		{
			icon.color = Color.clear;
		}
		
		private void modelChanged()
		{
			Sprite tempSprite = null;
			string icon = Model.icon;
			// Example: icon "glossaryIcons_3" splits at the first underscore into sheet
			// "glossaryIcons" and index 3. The fourth sprite loaded from "Glossary/glossaryIcons"
			// is then used.
			if (icon.IndexOf("glossaryIcons") == 0)
			{
				int underscorePosition = icon.IndexOf('_');
				string spriteName = icon.Substring(0, underscorePosition);
				string iconPositionString = icon.Substring(underscorePosition + 1);
				int iconPosition = int.Parse(iconPositionString);
				string spriteResourcePath = string.Format("Glossary/" + spriteName);
				Sprite[] iconSprites = Resources.LoadAll<Sprite>(spriteResourcePath);
				tempSprite = iconSprites[iconPosition];
				this.icon.sprite = tempSprite;
			}
			else if (icon != String.Empty)
			{
				abt.LoadAsset(string.Format(assetUID, icon));
			}
			
			this.icon.color = Color.white;
			
			term.text = Model.title;
			description.text = Model.description;
		}

		GameObject IGameObject.gameObject { get { return this.gameObject; } }
		Transform IGameObject.transform { get { return this.transform; } }
	}
}
