using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.localization;

namespace solnerex.core.data
{
    /// <summary>
    /// Name of a composition, read from its name attribute and shown in the current locale.
    /// </summary>
    public class NameData : NameLookup
    {
        protected readonly IAttribute<LocalizableText> nameAttr;

        public NameData(IAttribute<LocalizableText> nameAttr)
        {
            this.nameAttr = nameAttr;
        }

        public LocalizableText Value
        {
            get { return nameAttr.Value; }
        }

        /// <summary>
        /// The localization key itself, or null when no name is set.
        /// </summary>
        public string UnlocalizedName
        {
            get { return nameAttr.Value == null ? null : nameAttr.Value.ID; }
        }

        protected override string name()
        {
            return nameAttr.Value == null ? null : L.Localize(nameAttr.Value.ID);
        }

        public override ulong Version
        {
            get { return base.Version + nameAttr.Version; }
        }
    }
}
