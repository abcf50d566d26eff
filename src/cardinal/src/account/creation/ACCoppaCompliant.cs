/*
 * A required checkbox starting unchecked, reported to form analytics as "IsCoppaCompliant" with
 * its value.
 */
namespace cardinal.src.account.creation
{
    public class ACCoppaCompliant : RequiredCheckbox, IFormAnalytics
    {
        public ACCoppaCompliant() : base(false) { }

        string IFormAnalytics.Name { get { return "IsCoppaCompliant"; } }
        object IFormAnalytics.Value { get { return GetValue(); } }
    }
}
