/*
 * Pushes the model's game text into the required SplitSizeTextRender, both when a new model is
 * assigned and on each dirty update.
 */
using UnityEngine;

namespace cardinal.src.card.data {
	[RequireComponent(typeof(SplitSizeTextRender))]
	public class GameTextSplitSubscriber : VersionedSubscriber<CardGameText> {
		SplitSizeTextRender splitter;

		void Awake() {
			GameObjectUtil.GetComponentOrThrow(this, out splitter);
		}

		protected override void modelChanged() {
			base.modelChanged();
			splitter.SetText(model.GameText);
		}

		protected override void dirtyUpdate() {
			splitter.SetText(model.GameText);
		}
	}
}
