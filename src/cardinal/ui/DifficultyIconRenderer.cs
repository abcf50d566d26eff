/*
 * Icon renderer keyed by AI difficulty: setting Model to a new value raises the dirty flag, and
 * the inspector lists every difficulty value, naming unknown keys as Invalid.
 */
using UnityEngine.Serialization;
using cardinal.src.ui;
using hydra.enums;
using System.Linq;
using UnityEngine;

namespace cardinal.ui {
	public class DifficultyIconRenderer : IconRenderer {
		AIDifficulties value = AIDifficulties.Invalid;
			
		public AIDifficulties Model {
			get { return this.value; }
			set {
				// Assigning the value already held returns early, so the dirty flag is left
				// untouched.
				if (this.value == value) return;
				
				this.value = value;
				this.dirty = true;
			}
		}
			
		protected override int intValue { get { return (int)this.value; } }
		protected override int[] inspectorGetKeys() { return EnumUtil.IntValues<AIDifficulties>().ToArray(); }
		protected override string inspectorGetKeyName(int key) { return EnumUtil.GetName<AIDifficulties>(key) ?? AIDifficulties.Invalid.ToString(); }
	}
}
