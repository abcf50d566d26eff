/*
 * Picks two tile-frame textures from the card's colors and assigns them to the material's _MainTex
 * and _Color2Tex slots whenever the subscribed color data changes.
 */
using System;
using cardinal.data;
using solnerex.core.render;
using solnerex.core.util;
using UnityEngine;
using hydra.enums;

[RequireComponent(typeof(SafeMaterial))]
public class CardTileColorRenderer : VersionedSubscriber<ColorsData>
{
    private string fileName;
    private string fileName2;

    private const string  frameStringFormat = "tileFrame{0}";

    protected override void dirtyUpdate()
    {
        Colors color1 = Colors.Neutral;
        Colors color2 = Colors.Neutral;

        // The first color fills both slots and each later color overwrites only the second. One
        // color gives a matching pair, two give first and second, more keep the first and the
        // last, and an empty model leaves both Neutral.
        int i = 0;
        foreach (Colors pair in model)
        {
            if (i == 0)
            {
                color1 = pair;
                color2 = pair;
            }
            else if (i > 0)
            {
                color2 = pair;
            }
            i++;
        }
        fileName = fileForColor(color1);

        fileName2 = fileForColor(color2);

        loadAndSetTexture(fileName, "_MainTex");
        loadAndSetTexture(fileName2, "_Color2Tex");
    }

    private void loadAndSetTexture(string filename, string matTextureName)
    {
        Texture tileFrameTexture = Resources.Load<Texture>(filename);
        // If the resource is missing, an error is logged and the slot keeps its previous texture.
        if (tileFrameTexture != null) this.SafeMaterial().SetTexture(matTextureName, tileFrameTexture);
        else Debug.LogErrorFormat("Couldn't find tile frame {0} in Resources!", filename);
    }

    private string fileForColor(Colors color)
    {
        string ending = null;
        // A color with no asset name throws, which aborts dirtyUpdate before either texture is
        // set. An asset name of Red would give the resource path tileFrameRed.
        if (!CardUtil.tryGetAssetNameForColor(color, out ending))
        {
            throw new ArgumentException("Unexpected value: " + color);
        }

        ending = string.Format(frameStringFormat, ending);
        return ending;
    }
}
