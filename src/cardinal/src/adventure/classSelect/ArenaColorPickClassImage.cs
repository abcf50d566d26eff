/*
 * Turns an adventure's color-selection data into a pick record, and loads the class artwork for a
 * pick when its model changes. ArenaClassPickData derives its class from the choice's colors
 * through ColorStringUtil, and ArenaColorPickClassImage formats that class name into an asset
 * path. SimpleColorData is a color set built from a given list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using solnerex.core.data.composition;
using solnerex.core.localization;
using cardinal.data;
using cardinal.src.data;
using cardinal.src.assetBundles;
using cardinal.src.card;
using cardinal.adventure;
using hydra.enums;

namespace cardinal.src.adventure.classSelect
{
    public class ArenaClassPickData : DataComponent
    {
        public readonly PlaceholderID Id;
        public readonly LocalizedString Title;
        public readonly LocalizedString Description;
        public readonly Classes ClassName;

        public ArenaClassPickData(AdventureModeColorSelectionStruct colorData)
        {
            Id = colorData.Id;
            Title = new LocalizedString(colorData.Name);
            Description = colorData.Description;
            ClassName = ColorStringUtil.GetClassName(colorData.Colors);
        }
    }
}

namespace cardinal.data
{
    public class SimpleColorData : ColorsData
    {
        public SimpleColorData(IEnumerable<Colors> colors) : base()
        {
            this.colors.Set(colors);
            // Neutral is removed after the set is filled, so a list holding only Neutral gives an
            // empty set.
            this.colors.Remove(Colors.Neutral);
        }

        protected override void updateColors()
        { }  
    }
}

namespace cardinal.src.adventure.classSelect
{
    public class ArenaColorPickClassImage : Subscriber<ArenaClassPickData>
    {
        [SerializeField] private AssetBundleTexture abt;
        [SerializeField] private string texturePathFormat = "{0}_normal_png";

        protected override void modelChanged()
        {
            // With the default format, an enum name Abc yields abc_normal_png after lowercasing.
            string texturePath = string.Format(texturePathFormat, EnumUtil.GetName(model.ClassName));
            abt.LoadAsset(texturePath.ToLower());
        }
    }
}
