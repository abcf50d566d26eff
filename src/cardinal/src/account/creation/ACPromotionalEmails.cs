/*
 * A form checkbox starting unchecked, reported to form analytics as "OptInOffers" with its value.
 */
namespace cardinal.src.account.creation
{
    public class ACPromotionalEmails : FormCheckbox, IFormAnalytics
    {
        public ACPromotionalEmails() : base(false) { }

        string IFormAnalytics.Name { get { return "OptInOffers"; } }
        object IFormAnalytics.Value { get { return GetValue(); } }
    }
}
