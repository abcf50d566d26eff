/*
 * Shows one card icon prefab as a child of this object. Also defines HydraCardIcon, which holds a
 * keyword, a status, or neither (the shared Plus icon). Each frame the renderer compares Icon by
 * reference with the last icon it built. On a change it destroys the old child, picks an asset
 * name from the icon, loads the asset from bundles (or from Resources for the VFX keyword), and
 * instantiates it. A missing asset falls back to the missing-icon asset.
 */
using solnerex.u5bundles.bundles;
using solnerex.u5bundles.bundles.caching;
using hydra.enums;
using UnityEngine;

[RequireComponent(typeof(MonoBounds))]
public class HydraCardIconRenderer : MonoBehaviour
{
    [SerializeField] private string bundlePathFormat = "{0}_cardIcons_prefab";
    [SerializeField] private string missingIconPath = "missing_cardIcons_prefab";

    private BundleLoader<GameObject> _bundleLoader;

    public HydraCardIcon Icon { get; set; }

    private HydraCardIcon cached = null;
    private GameObject iconInstance = null;

    private void Awake()
    {
        _bundleLoader = new BundleLoader<GameObject>(new ComponentTracker(this), bundlePathFormat, null);
    }

    private void Update()
    {
        if (Icon == null) return;

        updateIcon();
    }

    private void updateIcon()
    {
        // This is a reference comparison, so a new HydraCardIcon with the same keyword still
        // counts as a change and rebuilds the child.
        if (cached != Icon)
        {
            cached = Icon;

            if (iconInstance != null)
            {
                GameObject.Destroy(iconInstance);
                iconInstance = null;
            }

            GameObject iconPrefab = null;

            // Plus is checked first because it has neither a keyword nor a status.
            if (Icon == HydraCardIcon.Plus)
            {
                _bundleLoader.AssetName = "plus";
            }
            else if (Icon.Keyword != null)
            {
                if (Icon.Keyword == Keywords.VFX)
                {
                    // Only this keyword loads from Resources; its path is cardIcons/keywordVFX.
                    iconPrefab = Resources.Load<GameObject>(string.Format("cardIcons/keyword{0}", Icon.Keyword.Value));
                }
                else
                {
                    _bundleLoader.AssetName = string.Format("keyword{0}", Icon.Keyword.Value);
                }

            }
            else if (Icon.Status != null)
            {
                _bundleLoader.AssetName = string.Format("status{0}", Icon.Status.Value);
            }
            else
            {
                Debug.LogError("Unexpected Icon. Is not Keyword or Status: " + Icon);
                _bundleLoader.AssetName = null;
            }

            if (iconPrefab == null)
            {
                iconPrefab = _bundleLoader.Asset;
            }

            if (iconPrefab == null)
            {
                Debug.LogError("Could not find card icon in bundles:" + _bundleLoader.AssetPath);
                // The loader is pointed at the missing-icon asset. If that also fails, no child is
                // created, and since cached is already set, nothing is retried until Icon changes.
                _bundleLoader.AssetName = missingIconPath;

                iconPrefab = _bundleLoader.Asset;
                if (iconPrefab == null)
                {
                    Debug.LogError("Could not find card missingIcon path in bundles:" + _bundleLoader.AssetPath);
                }
            }

            if (iconPrefab != null)
            {
                iconInstance = GameObjectUtil.Instantiate(iconPrefab, transform);
            }
        }
    }
}

public class HydraCardIcon
{
    public readonly Keywords? Keyword;
    public readonly Statuses? Status;

    /// <summary>
    /// A shared instance made by the private constructor, so it is recognised by reference and not
    /// by its contents.
    /// </summary>
    public static HydraCardIcon Plus = new HydraCardIcon();
    
    private HydraCardIcon() { }
    public HydraCardIcon(Keywords keyword) { Keyword = keyword; }
    public HydraCardIcon(Statuses status) { Status = status; }

    public override string ToString()
    {
        if (Keyword != null) return Keyword.Value.ToString();
        if (Status != null) return Status.Value.ToString();
        // Checked after keyword and status because Plus has neither.
        if (this == Plus) return "Plus";

        return "Unset_HydraCardIcon";
    }
}
