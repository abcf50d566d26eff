using solnerex.core.localization;

namespace cardinal.src.match.moz
{
    public class StringHangerModel : IMozHangerModel
    {
        private readonly LocalizedString title;
        private readonly LocalizedString description;

        public StringHangerModel(string value)
        {
            title = string.Format("{0}.title", value);
            description = string.Format("{0}.description", value);
        }
        
        public string Title { get { return title; } }
        public string Description { get { return description; } }

        int IMozHangerModel.InstanceCount { get { return 1; } }
        ulong IVersionedModel.Version { get { return 1; } }
    }
}
