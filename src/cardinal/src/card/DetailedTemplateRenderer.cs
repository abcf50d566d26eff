/*
 * Activates one of two card templates based on the render-mode component found in the subscribed
 * data: the guard template for Protector and the default one otherwise. The check runs on data
 * change, on enable and every update. It reapplies a template only when the render mode's version
 * differs from the cached one. Both templates stay inactive until render-mode data is first found.
 */
namespace cardinal.src.card
{
	using UnityEngine;

	public class DetailedTemplateRenderer : Subscriber<HydraRenderModeData>
	{
		[SerializeField]
		private GameObject defaultTemplate;

		[SerializeField]
		private GameObject guardTemplate;

		private HydraRenderModeData renderMode;

		private bool initialized;

		private ulong cachedVersion;

		private void Awake()
		{
			// Null matches neither template, so both start inactive.
			setTemplate(null);
		}

		private void setTemplate(GameObject activeTemplate)
		{
			setTemplateActive(activeTemplate, defaultTemplate);
			setTemplateActive(activeTemplate, guardTemplate);
		}

		private void setTemplateActive(GameObject activeTemplate, GameObject template)
		{
			if (template != null)
			{
				// A template left unassigned is skipped; each assigned one is active only if it is
				// the chosen one.
				template.SetActive(activeTemplate == template);
			}
		}

		protected override void dataChanged()
		{
			base.dataChanged();

			// Clearing the cache makes the new render mode's version count as a change.
			cachedVersion = 0;

			// Without render mode data, initialized is cleared and no template is chosen.
			initialized = Data.TryGetOne(out renderMode);
			if (initialized)
			{
				updateIfNeeded();
			}
		}

		protected override void onEnable()
		{
			base.onEnable();

			updateIfNeeded();
		}

		protected override void update()
		{
			base.update();

			updateIfNeeded();
		}

		private void updateIfNeeded()
		{
			if (initialized)
			{
				var version = renderMode.Version;

				if (cachedVersion != version)
				{
					cachedVersion = version;

					if (renderMode.CurrentTemplate() == HydraRenderModeData.Templates.Protector)
					{
						setTemplate(guardTemplate);
					}
					else
					{
						setTemplate(defaultTemplate);
					}
				}
			}
		}
	}
}
