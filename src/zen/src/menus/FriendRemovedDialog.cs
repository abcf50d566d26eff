/*
 * A dialog closed by OK that adds nothing to OkDialog.
 */
using solnerex.core;
using solnerex.core.commands;

namespace zen.src.menus
{
    public class FriendRemovedDialog : OkDialog
    {
    }
}
