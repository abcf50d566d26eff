/*
 * Adapts achievement attribute sets into display data components: one exposes two image strings,
 * the other four localized texts. Each component reads through attribute handles kept at
 * construction, so every property access reads the attribute's current Value and turns null into
 * an empty string. Clone builds a new component around the same handles instead of copying values.
 */
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.localization;
using hydra.attributes;

namespace cardinal.src.dailyGoals.data
{
    /// <summary>
    /// Information about an image
    /// </summary>
    public class AchievementImageData : DataComponent
    {
        /// <summary>
        /// Going by the ReadOnlyAttributes constructor, PreCompletion comes from the card image
        /// attribute and PostCompletion from the image URL attribute.
        /// </summary>
        readonly IAttribute<string> preCompletionAttr;
        readonly IAttribute<string> postCompletionAttr;

        public string PreCompletion
        {
            // The handle must be non-null. A null Value gives an empty string.
            get { return preCompletionAttr.Value ?? string.Empty; }
        }

        public string PostCompletion
        {
            get { return postCompletionAttr.Value ?? string.Empty; }
        }

        public AchievementImageData(ReadOnlyAttributes attributes) : this(
            attributes.GetAttribute<string>(HydraAttributes.CardImage),
            attributes.GetAttribute<string>(HydraAttributes.ImageURL))
        {

        }

        public AchievementImageData(IAttribute<string> preCompletionAttr, IAttribute<string> postCompletionAttr)
        {
            this.preCompletionAttr = preCompletionAttr;
            this.postCompletionAttr = postCompletionAttr;
        }

        /// <summary>
        /// The clone shares these attribute handles, so both instances read the same values.
        /// </summary>
        public override DataComponent Clone()
        {
            return new AchievementImageData(preCompletionAttr, postCompletionAttr);
        }
    }

    /// <summary>
    /// Text attribute adapter from hydra definition -> PlayerData
    /// </summary>
    public class AchievementTextData : DataComponent
    {
        /// <summary>
        /// The constructor fills these in this order: description for pre-completion,
        /// post-completion description for post-completion, game text for requirements, and name
        /// for title.
        /// </summary>
        IAttribute<LocalizableText> preCompletionAttr;
        IAttribute<LocalizableText> postCompletionAttr;
        IAttribute<LocalizableText> requirementsAttr;
        IAttribute<LocalizableText> titleAttr;
        public string PreCompletion
        {
            // Returns an empty string when no text is set, and otherwise the text's DisplayText.
            get { return preCompletionAttr.Value == null ? string.Empty : preCompletionAttr.Value.DisplayText; }
        }

        public string PostCompletion
        {
            get { return postCompletionAttr.Value == null ? string.Empty : postCompletionAttr.Value.DisplayText; }
        }

        public string Requirements
        {
            get { return requirementsAttr.Value == null ? string.Empty : requirementsAttr.Value.DisplayText; }
        }

        public string Title
        {
            get { return titleAttr.Value == null ? string.Empty : titleAttr.Value.DisplayText; }
        }

        /// <summary>
        /// The argument order must match the four-parameter constructor: pre-completion,
        /// post-completion, requirements, title.
        /// </summary>
        public AchievementTextData(ReadOnlyAttributes attributes) : 
            this(attributes.GetAttribute<LocalizableText>(HydraAttributes.Description),
                attributes.GetAttribute<LocalizableText>(HydraAttributes.HydraPostCompletionDescription),
                attributes.GetAttribute<LocalizableText>(HydraAttributes.HydraGameText),
                attributes.GetAttribute<LocalizableText>(HydraAttributes.Name))
        {

        }

        public AchievementTextData(IAttribute<LocalizableText> preCompletionAttr, 
            IAttribute<LocalizableText> postCompletionAttr, 
            IAttribute<LocalizableText> requirementsAttr, 
            IAttribute<LocalizableText> titleAttr)
        {
            this.preCompletionAttr = preCompletionAttr;
            this.postCompletionAttr = postCompletionAttr;
            this.requirementsAttr = requirementsAttr;
            this.titleAttr = titleAttr;
        }

        public override DataComponent Clone()
        {
            return new AchievementTextData(preCompletionAttr, postCompletionAttr, requirementsAttr, titleAttr);
        }
    }
}
