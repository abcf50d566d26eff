/*
 * A RequiredToggle specialized for ACCoppaCompliant, adding no members of its own.
 */
namespace cardinal.src.account.creation
{
    public class ACCoppaCompliantToggle : RequiredToggle<ACCoppaCompliant>
    {
    }
}
