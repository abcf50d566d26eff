/*
 * A dialog closed by OK that adds nothing to OkDialog.
 */
using UnityEngine;
using UnityEngine.UI;

namespace zen.src.menus
{
    public class ControllerMapShieldDialog : OkDialog
    {
        
    }
}
