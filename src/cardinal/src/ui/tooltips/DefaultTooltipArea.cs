using UnityEngine;
using cardinal.layout;
using solnerex.core.ui.ugui.tooltips;

namespace cardinal.src.ui.tooltips
{
  /// <summary>
  /// Class which creates a tooltip around the parent object when a pointer has been held
  /// over it for a given period of time.  The tooltip's position will be automatically
  /// adjusted if it begins to overflow (vertically or horizontally) the extents of the
  /// screen.
  /// </summary>
  [RequireComponent(typeof(RectTransform), typeof(EventSystemTooltipProcessor))]
  public class DefaultTooltipArea : MonoBehaviour
  {
    #region Editor Exposed Fields
    [SerializeField]
    private StringTooltip prefab = null;
    [SerializeField]
    private float cursorDelay = 0.5f;
    [SerializeField]
    private float touchDelay = 0.5f;
    [SerializeField]
    private int padding = 10;
    [SerializeField]
    private DefaultUGUITooltipPositioner.HorizontalBehaviour horizontal = DefaultUGUITooltipPositioner.HorizontalBehaviour.PreferRight;
    [SerializeField]
    private DefaultUGUITooltipPositioner.VerticalBehaviour vertical = DefaultUGUITooltipPositioner.VerticalBehaviour.Center;
    [SerializeField]
    private bool repositionEveryFrame = false;
    [SerializeField]
    private bool isUniqueCanvas = true;
    #endregion

    #region Non-Editor Exposed Fields
    private Canvas parentCanvas;
    private DefaultTooltipActivator activator;
    private DefaultUGUITooltipPositioner positioner;
    private StringTooltip tooltip;
    private ITooltipSource previousSource;
    #endregion

    #region State
    private bool tooltipActive = false;
    /// <summary>
    /// Last seen activator version; 0 before the first update.
    /// </summary>
    private ulong cachedActivator = 0;
    /// <summary>
    /// Null means the tooltip has never been positioned, so the first active frame always positions
    /// it.
    /// </summary>
    private global::UnityEngine.Vector2? cachedTooltipSizeDelta = null;
    #endregion

    #region Properties
    public bool RepositionEveryFrame { get { return repositionEveryFrame; } set { repositionEveryFrame = value; } }
    #endregion

    #region Unity Events
    // Use this for initialization
    void Start()
    {
      // When isUniqueCanvas is set, this canvas is enabled only while a tooltip shows; that
      // requires a parent Canvas.
      parentCanvas = GetComponentInParent<Canvas>(); // Set up behavior such that the canvas containing this object is only drawn when its tooltip is visible.
      activator = new DefaultTooltipActivator(cursorDelay, touchDelay, GameObjectUtil.GetMonoInterfaces<ITooltipPressProcessor>(transform).ToArray());
      positioner = new DefaultUGUITooltipPositioner(GameObjectUtil.GetComponentForced<RectTransformBounds>(gameObject));
    }

    // Update is called once per frame
    void Update()
    {
      // Tooltip content is rebuilt only when the activator version changes, not every frame.
      if (cachedActivator != ((VersionedModel)activator).Version)
      {
        cachedActivator = ((VersionedModel)activator).Version;

        string tooltipString = null;
        if (activator.ActiveTooltip != null)
        {
          tooltipString = activator.ActiveTooltip.Data as string;
        }
        // Only string data counts; null, empty or non-string data hides the tooltip.
        tooltipActive = !string.IsNullOrEmpty(tooltipString);

        if (tooltipActive)
        {
          if (tooltip == null)
          {
            // The tooltip is created on first use, then reused by toggling it active.
            tooltip = GameObjectUtil.Instantiate(prefab, transform);
          }
          else if (!tooltip.gameObject.activeSelf)
          {
            tooltip.gameObject.SetActive(true);
          }

          tooltip.TooltipString = tooltipString;
        }
        else
        {
          if (tooltip != null && tooltip.gameObject.activeSelf)
          {
            tooltip.gameObject.SetActive(false);
          }
        }
      }

      if (tooltipActive)
      {
        // Repositions on a new source or a size change, for example when longer text grows the
        // sizeDelta, or every frame if asked.
        if (RepositionEveryFrame || previousSource != activator.ActiveTooltip || cachedTooltipSizeDelta != tooltip.RectTransform.sizeDelta)
        {
          // Recalculate/update the tooltip's position.
          cachedTooltipSizeDelta = tooltip.RectTransform.sizeDelta;
          previousSource = activator.ActiveTooltip;
          positioner.Padding = padding;
          positioner.Horizontal = horizontal;
          positioner.Vertical = vertical;
          positioner.Position(activator.ActiveTooltip, tooltip.RectTransform);
        }

      }
      else
      {
        // Clearing the source forces a reposition the next time a tooltip appears, even for the
        // same source.
        previousSource = null;
      }

      // The enabled flag is written only on change to avoid setting the canvas every frame.
      if (isUniqueCanvas && parentCanvas.enabled != tooltipActive)
      {
        parentCanvas.enabled = tooltipActive;
      }
    }
    #endregion
  }
}
