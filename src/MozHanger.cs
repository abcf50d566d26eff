using UnityEngine;

using cardinal.data;
using cardinal.src.data;
using cardinal.src.match.moz;
using solnerex.core.data;
using hydra.enums;

/// <summary>
/// This class handles displaying Status Hangers.
/// <para/>This hanger displays an icon and a keyword title.
/// </summary>
public class MozHanger : MozBaseHanger, IView<IMozHangerModel>
{
    [SerializeField] private FreeTypePluginTextArea descriptionLarge = null;
    /// <summary>
    /// An Icon showing that the displayed hanger is from an Attachment
    /// </summary>
    [SerializeField] private GameObject attachmentIcon = null;
    /// <summary>
    /// Instantiates a KeywordIcon Renderer
    /// </summary>
    [SerializeField] private TriggeredInstantiator keywordIconInstantiator = null;
    /// <summary>
    /// Instantiates a Status Icon Renderer
    /// </summary>
    [SerializeField] private TriggeredInstantiator statusIconInstantiator = null;
    /// <summary>
    /// Instantiates a SuppressEffect Icon Renderer
    /// </summary>
    [SerializeField] private TriggeredInstantiator suppressEffectIconInstantiator = null;
    /// <summary>
    /// Displays a the passed keyword as an icon and words
    /// </summary>
    private HydraCardIconRenderer keywordIcon;
    /// <summary>
    /// Displays a the passed status as an icon and words
    /// </summary>
    private StatusIcon statusIcon;
    /// <summary>
    /// Displays a the passed suppressEffect as an icon and words
    /// </summary>
    private SuppressEffectIcon suppressEffectIcon;

    #region Unity Methods
    /// <summary>
    /// Unity Awake Method
    /// <para/>This was to work around Showing and Hiding sequentially was not working by only doing it once
    /// </summary>
    private void Awake()
    {
        //Force the attachment icon to hide
        if (this.attachmentIcon.activeSelf) this.attachmentIcon.SetActive(false);
    }

    /// <summary>
    /// This method instantiates the keyword, status and suppressEffect icon renderers, then resets and hides them
    /// </summary>
    protected override void Start()
    {
        this.keywordIconInstantiator.Instantiate(out keywordIcon);
        this.statusIconInstantiator.Instantiate(out statusIcon);
        this.suppressEffectIconInstantiator.Instantiate(out suppressEffectIcon);

        // The renderers made just above are hidden until dirtyUpdate shows the one that matches
        // the data.
        this.reset();

        base.Start();
    }
    #endregion

    /// <summary>
    /// This method sets the values of the the Title and Icons based on the data
    /// <para/>This also unhides the Objects
    /// </summary>
    protected override void dirtyUpdate()
    {
        descriptionLarge.Show = true;

        // With an empty description only the upper-cased title is shown, without a trailing
        // separator.
        if (this.Data.Description.Length > 0)
        {
            descriptionLarge.Text = string.Format ("{0} - {1}", Data.Title.ToUpper(), Data.Description);
        }
        else
        {
            descriptionLarge.Text = Data.Title.ToUpper();
        }
        
        bool isAttachmentHanger = this.Data is AttachmentHangerModel;
        if (this.attachmentIcon.activeSelf != isAttachmentHanger)
        {   // Prevent spamming Set and Awake(again)
            this.attachmentIcon.SetActive(isAttachmentHanger);
        }

        // Only the icon for the current model type is turned on; icons from an earlier model are
        // turned off.
        this.keywordIcon.gameObject.SetActive(this.Data is KeywordHangerModel);
        this.statusIcon.gameObject.SetActive(this.Data is StatusHangerModel);
        this.suppressEffectIcon.gameObject.SetActive(this.Data is SuppressEffectHangerModel);
        if (this.Data is KeywordHangerModel)
        {
            KeywordHangerModel hangerData = (KeywordHangerModel)this.Data;
            this.keywordIcon.Icon = new HydraCardIcon(hangerData.Keyword);
            this.keywordIcon.gameObject.SetActive(true);
        }
        else if (this.Data is StatusHangerModel)
        {
            StatusHangerModel hangerData = (StatusHangerModel)this.Data;
            this.statusIcon.Status = hangerData.Status;
            this.statusIcon.gameObject.SetActive(true);
        }
        else if (this.Data is SuppressEffectHangerModel)
        {
            SuppressEffectHangerModel hangerData = (SuppressEffectHangerModel)this.Data;
            this.suppressEffectIcon.SuppressEffect = hangerData.SuppressEffect;
            this.suppressEffectIcon.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// This hides the description, the attachment icon and all icon renderers in this hanger
    /// </summary>
    private void reset()
    {
        this.attachmentIcon.gameObject.SetActive(false);
        descriptionLarge.Show = false;
        this.keywordIcon.gameObject.SetActive(false);
        this.statusIcon.gameObject.SetActive(false);
        this.suppressEffectIcon.gameObject.SetActive(false);
    }

    #region IView<IMozHangerModel> Members
    /// <summary>
    /// Calls this.Data
    /// </summary>
    IMozHangerModel IView<IMozHangerModel>.Model { get { return this.Data; } set { this.Data = value; } }
    #endregion
}
