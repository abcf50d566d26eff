/*
 * A FormToggle specialized for ACPromotionalEmails, adding no members of its own.
 */
namespace cardinal.src.account.creation
{
    public class ACPromotionalEmailsToggle : FormToggle<ACPromotionalEmails>
    {
    }
}
