/*
 * A dialog closed by OK whose text is set through WithMessage. It returns itself so the call can
 * be chained onto opening it.
 */
using solnerex.core.commands;
using UnityEngine;
using UnityEngine.UI;

namespace zen.src.menus
{
    public class ErrorDialog : OkDialog
    {
        [SerializeField] private Text message = null;
        public ErrorDialog WithMessage(string message)
        {
            this.message.text = message;
            return this;
        }
    }
}
