/*
 * Fills the title list from a pool of TitleItemRenderer instances whenever the VersionedTitleData
 * model changes. The first change builds three lists: owned profile titles whose activations meet
 * the requirement, plus unowned, non-hidden achievements with an associated title, split into
 * advanced and regular. Each change then lays out the selected title first, followed by owned,
 * advanced and regular titles, each sorted by TitleSort, reusing pooled renderers by position.
 * UpdateTitle records a new choice in the model, the session and the ProfileController, and moves
 * the Selected flag.
 */
namespace cardinal.src.profile.rendering
{
	using cardinal.profile.rendering;
	using cardinal.src.profile.data;
	using cardinal.src.profile.messages.incoming;
	using solnerex.core;
	using solnerex.core.achievements;
	using solnerex.core.session;
	using hydra.attributes;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;

	internal class TitlesRenderer : Subscriber<VersionedTitleData>
	{
		[SerializeField] private TitleItemRenderer titleItemPrefab;
		
		private int index;

		private Achievements achievements;

		private List<AchievementID> allTitles = new List<AchievementID>();
		private List<AchievementID> advancedTitles = new List<AchievementID>();
		private List<AchievementID> ownedTitles = new List<AchievementID>();
		private Dictionary<AchievementID, int> TitleAchievementProgress = new Dictionary<AchievementID, int>();
		private AchievementID selected;
		private TitleItemRenderer selectedRenderer;
		private List<TitleItemRenderer> TitleItemRendererPool = new List<TitleItemRenderer>();

		private TitleSort sort;

		protected override void modelChanged()
		{
			// The lists are built only once; later changes re-sort and re-render them.
			if (achievements == null)
			{
				SetupTitleLists();
			}
			
			// Restarts at pool slot 0 so existing renderers are reused in order.
			index = 0;

			if (model.Id != null)
			{
				// Cleared so the chosen title is not skipped here, then set so the later lists
				// skip it and it appears once, at the top.
				selected = null;

				var additions = new List<AchievementID>();
				additions.Add(model.Id);
				InstaniateTitleItems(additions, true, true);

				selected = model.Id;
			}

			ownedTitles.Sort(sort);
			advancedTitles.Sort(sort);
			allTitles.Sort(sort);

			InstaniateTitleItems(ownedTitles, false, true);
			InstaniateTitleItems(advancedTitles, false, false);
			InstaniateTitleItems(allTitles, false, false);
		}

		private void SetupTitleLists()
		{
			achievements = Achievements.Find();
			sort = new TitleSort(achievements);
			var pd = model.Composition.GetOne<ProfileData>();
			
			foreach (Title title in pd.Profile.Titles)
			{
				// A title without an ActivationsNeeded value needs 0, so it counts as owned.
				if(TotalActivationsNeeded(title.ID) <= title.Activations)
				{
				  ownedTitles.Add(title.ID);
				}
				
				// total progress whether title is owned or not - to be used for progress bars
				TitleAchievementProgress.Add(title.ID, title.Activations);
			}

			foreach (var pair in achievements.All)
			{
				var ro = (solnerex.core.attributes.ReadOnlyAttributes)pair.Value;
				
				var value = ro.GetAttribute(HydraAttributes.AssociatedTitle).Value;

				// A non-empty AssociatedTitle marks an achievement as a title.
				if (!string.IsNullOrEmpty((string)value) && !ownedTitles.Contains(pair.Key))
				{
					var hidden = ro.GetAttribute(HydraAttributes.Hidden).Value;

					if (!(hidden.HasValue && hidden.Value))
					{
						var em = ro.GetAttribute(HydraAttributes.AdvancedTitle).Value;

						if (em.HasValue && em.Value)
						{
							advancedTitles.Add(pair.Value.AchievementID);
						}
						else
						{
							allTitles.Add(pair.Value.AchievementID);							
						}
					}
				}
			}
		}

		public void UpdateTitle(AchievementID id)
		{
			model.Id = id;

			var provider = Finder.FindOrThrow<SessionProvider>();
			provider.Write(new SelectTitle(id));

			var data = Finder.FindOrThrow<ProfileController>().TitleData;
			data.Id = id;

			foreach(TitleItemRenderer renderer in TitleItemRendererPool)
			{								
				if(renderer.AchievementID == id)
				{					
					if (selectedRenderer != null)
					{
						selectedRenderer.Selected = false;
					}
					renderer.Selected = true;
					selectedRenderer = renderer;
				}
			}			
		}

		private void InstaniateTitleItems(List<AchievementID> additions, bool isSelected, bool isOwned)
		{
			for (int i = 0; i < additions.Count; ++i)
			{
				if (selected != additions[i])
				{
					TitleItemRenderer rend = null;

					// Past the pool's end, a new renderer is instantiated under this transform and
					// kept for later changes.
					if (index >= TitleItemRendererPool.Count())
					{
						rend = GameObjectUtil.Instantiate(titleItemPrefab, transform);
						TitleItemRendererPool.Add(rend);
					}
					else
					{
						rend = TitleItemRendererPool[index];						
					}

					AchievementID id = additions[i];
					// Titles missing from the profile show 0 activations.
					int acv = TitleAchievementProgress.ContainsKey(id) ? TitleAchievementProgress[id] : 0;
					rend.SetData(id, isSelected, isOwned, acv);

					++index;

					// Only the model's title is given isSelected true, so this tracks its renderer
					// for UpdateTitle to deselect later.
					if (rend.Selected)
					{
						selectedRenderer = rend;
					}
				}
								
			}
		}

		private int TotalActivationsNeeded(AchievementID id)
		{		
			var ro = (solnerex.core.attributes.ReadOnlyAttributes)achievements.All[id];
			int? activationsNeeded = ro.GetAttribute(HydraAttributes.ActivationsNeeded).Value;
			return activationsNeeded.HasValue ? activationsNeeded.Value : 0;
		}
	}
}
