/*
 * Versioned data component holding a saturation clamped to 0..1; the setter marks it dirty only
 * when the clamped value differs, so setting 1.5 while it is 1 changes nothing.
 */
using solnerex.core.data.composition;
using UnityEngine;

namespace game
{
    public class ColorSaturationData : VersionedDataComponent
    {
        float _Saturation = 1f;
        public float Saturation
        {
            get
            {
                return _Saturation;
            }
            set
            {
                value = Mathf.Clamp01(value);

                if (_Saturation != value)
                {
                    _Saturation = value;
                    markDirty();
                }
            }
        }
    }
}
