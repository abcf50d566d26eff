/*
 * A dialog closed by OK that adds nothing to OkDialog.
 */
using UnityEngine;

namespace zen.src.menus
{
    public class InvitationSentDialog : OkDialog
    {
    }
}
