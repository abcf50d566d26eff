/*
 * Chooses the card frame material from the card's colors and premium flag, and assigns it as the
 * renderer's shared material. Render-mode and premium data are fetched from the model on each
 * model change, and their versions are added to this subscriber's version so changes there also
 * trigger a refresh. The material is also reloaded on start, on enable and through UpdateMaterial.
 */
using cardinal.data;
using hydra.enums;
using UnityEngine;

public class HydraCardFrameImageRenderer : VersionedSubscriber<ColorsData>
{
    private HydraRenderModeData renderMode;
    private PremiumCardData premium;
    private Renderer _meshRenderer;
    private Renderer meshRenderer
    {
        get
        {
            if (_meshRenderer == null)
            {
                _meshRenderer = GetComponent<Renderer>();
            }
            return _meshRenderer;
        }
    }

    protected override void start()
    {
        dirtyUpdate();
    }

    protected override void onEnable()
    {
        base.onEnable();
        dirtyUpdate();
    }

    protected override void modelChanged()
    {
        renderMode = model.GetOne<HydraRenderModeData>();
        premium = model.GetOne<PremiumCardData>();
    }

    protected override ulong version
    {
        // A missing render-mode or premium component adds 0 to the version.
        get { return base.version + (renderMode != null ? renderMode.Version : 0L) + (premium != null ? premium.Version : 0L); }
    }

    public void UpdateMaterial()
    {
        // I get null reference exceptions here, so adding this.
        if (model != null) dirtyUpdate();
    }

    protected override void dirtyUpdate()
    {
        string path = string.Empty;
        // Example: one color with asset name A gives cardFrame/handTemplateBasicInner-A; colors A
        // then B give cardFrame/handTemplateBasicInner-AB; a premium card then gets _Premium
        // appended.
        if (model == null || model.IsNeutral)
        {
            path = "cardFrame/handTemplateBasicInner-Neutral";
        }
        else if (model.Count == 1)
        {
            string colorName2 = string.Empty;
            if (CardUtil.tryGetAssetNameForColor(model[0], out colorName2))
            {
                path = string.Format("cardFrame/handTemplateBasicInner-{0}", colorName2);
            }
        }
        else if (model.Count == 2)
        {
            string colorName;
            if (CardUtil.tryGetAssetNameForColor(model[0], out colorName))
            {
                string colorName2;
                if (CardUtil.tryGetAssetNameForColor(model[1], out colorName2))
                {
                    path = string.Format("cardFrame/handTemplateBasicInner-{0}{1}", colorName, colorName2);
                }
            }
        }
        else
        {
            // More than two colors leaves the path empty, so the Colorless fallback below applies.
            Debug.LogWarning("Unexpected: Card has more than two colors:" + model.Composition.GetOne<solnerex.core.data.NameData>().Name);
        }

        // This is also reached when an asset name lookup fails for one or two colors.
        if (path == string.Empty)
        {
            Debug.LogWarning("Unexpected: Couldn't find shaderPath for color: " + model);
            path = "cardFrame/handTemplateBasicInner-Colorless";
        }

        if (premium != null && premium.IsPremium)
        {
            path = string.Format("{0}_Premium", path);
        }

        meshRenderer.sharedMaterial = Resources.Load(path, typeof (Material)) as Material;
    }
}
