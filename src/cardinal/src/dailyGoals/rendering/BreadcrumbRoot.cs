/*
 * Shows a breadcrumb quest for the first configured breadcrumb type that has a matching quest,
 * feeding that quest's composition to the sibling SubscriptionProvider. The display prefab is
 * looked up by the default tag and instantiated once, stretched to fill instanceRoot or this
 * transform, then turned on or off as the model's quest appears or disappears. Session messages
 * for quest progress and grants only set a dirty flag. Update, which also watches the model
 * version, does the rescanning, and OnDestroy removes the listeners.
 */
using System;
using cardinal.data;
using cardinal.src.data;
using cardinal.src.dailyGoals.models;
using cardinal.src.prefabs.tagModules;
using solnerex.core;
using solnerex.core.achievements;
using solnerex.core.prefabs;
using solnerex.core.session;
using hydra.dailyGoals;
using hydra.dailyGoals.messages.incoming;
using UnityEngine;

namespace cardinal.src.dailyGoals.rendering
{
	[RequireComponent(typeof(SubscriptionProvider))]
	public class BreadcrumbRoot : MonoBehaviour
	{
		[SerializeField]
		private TagsLookup prefabLookup = null;

		[SerializeField]
		private RectTransform instanceRoot = null;

		[SerializeField]
		private string[] breadcrumbTypes;

		SessionProvider session;
		bool dirty;

		SubscriptionProvider provider;

		ColorsData colors;

		BreadcrumbModel model = null;

		bool breadcrumbFound = false;

		private GameObject instance = null;

		private void Awake()
		{
			GameObjectUtil.GetComponentOrThrow(this, out provider);
		}

		public void SetColors(ColorsData colors)
		{
			this.colors = colors;

			configure();
		}

		void Start()
		{
			setActive(instance, false);

			session = SessionProvider.Find();
			session.AddListener<GuildQuestProgressedMsg>(handle);
			session.AddListener<GuildQuestGranted>(handle);

			configure();
		}

		private void configure()
		{
			// Stops at the first type with a quest; once breadcrumbFound is set, later calls leave
			// the model and the provider data unchanged.
			for(int i = 0; i < breadcrumbTypes.Length && !breadcrumbFound; ++i)
			{
				model = new BreadcrumbModel(breadcrumbTypes[i], Finder.FindOrThrow<Achievements>(), Finder.FindOrThrow<QuestProvider>(), colors);

				if(model.Quest != null)
				{
					breadcrumbFound = true;

					provider.Data = model.Quest.Composition;
				}
			}
		}

		private ulong cached;

		void Update()
		{
			if(model != null) // model != null in case of error
			{
				if(cached != model.Version || dirty)
				{
					cached = model.Version;

					if(model.Quest == null)
					{
						if(dirty)
						{
							configure();
							// If the rescan found a quest, dirty stays set so the next frame takes
							// the display branch; otherwise it clears until another message
							// arrives.
							dirty = model.Quest != null;
						}

						setActive(instance, false);
					}
					else
					{
						if(instance == null)
						{
							if(prefabLookup == null)
							{
								Debug.LogError("PrefabLookup not wired for Breadcrumb!", this);
								return;
							}
							
							PrefabLookupEntry<TagsMetadata> lookup;

							if(!prefabLookup.TryGetFirst(TagContext.Default, out lookup))
							{
								Debug.LogError("Prefab not found for Breadcrumb!", this);
								return;
							}

							if(instance == null)
							{
								instance = GameObject.Instantiate(Resources.Load<GameObject>(lookup.ResourcePath), instanceRoot ?? transform);

								// The stretch below needs a RectTransform: anchors at 0 and 1 with
								// zero offsets make the instance fill its parent.
								var rectTransform = (RectTransform)instance.transform; // if this breaks something is very very wrong

								rectTransform.anchorMax = Vector2.one;

								rectTransform.anchorMin = Vector2.zero;

								rectTransform.offsetMax = Vector2.zero;

								rectTransform.offsetMin = Vector2.zero;
							}
						}

						if(dirty)
						{
							configure();
						}

						dirty = false;

						setActive(instance, true);
					}
				}
			}
		}

		private void setActive(GameObject instance, bool active)
		{
			if(instance != null)
			{
				if(instance.activeSelf != active)
				{
					instance.SetActive(active);
				}
			}
		}

		private void handle(GuildQuestProgressedMsg msg)
		{
			dirty = true;
		}

		private void handle(GuildQuestGranted msg)
		{
			dirty = true;
		}

		void OnDestroy()
		{
			if(session != null)
			{
				session.RemoveListener<GuildQuestProgressedMsg>(handle);
				session.RemoveListener<GuildQuestGranted>(handle);
			}
		}
	}
}
