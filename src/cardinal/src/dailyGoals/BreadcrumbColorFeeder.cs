/*
 * Passes each new colors model to the BreadcrumbRoot found among this object's children; start
 * throws if there is none.
 */
using solnerex.core.data.composition;
using cardinal.data;
using UnityEngine;
using cardinal.src.dailyGoals.rendering;

namespace cardinal.src.dailyGoals {
	public class BreadcrumbColorFeeder : Subscriber<ColorsData> {
		private BreadcrumbRoot breadcrumbRoot;

		protected override void start() {
			breadcrumbRoot = GameObjectUtil.GetComponentInChildrenOrThrow<BreadcrumbRoot>(gameObject);
		}

		protected override void modelChanged() {
			base.modelChanged();
			breadcrumbRoot.SetColors(Model);
		}
	}
}
