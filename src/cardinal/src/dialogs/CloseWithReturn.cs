/*
 * Closes the ancestor dialog with a chosen button index. Close records only the first result. The
 * close is then attempted on that call, on every model change and on every update, until a model
 * and the dialog exist and the dialog is Open. At that point the index is written to
 * ClickedButtonIndex before the dialog closes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.dialogs
{
    public class CloseWithReturn : Subscriber<DialogReturnData>
    {
        private IDialog root;
        private int? closeRequested = null;

        public CloseWithReturn()
        {
        }

        protected override void start()
        {
            base.start();

            root = GameObjectUtil.GetMonoInterfaceOnAncestorOrThrow<IDialog>(transform);
        }

        public void Close(int result)
        {
            if (closeRequested == null)
            {
                closeRequested = result;
                closeIfNeeded();
            }
        }

        protected override void modelChanged()
        {
            base.modelChanged();

            closeIfNeeded();
        }

        protected override void update()
        {
            base.update();

            closeIfNeeded();
        }

        private void closeIfNeeded()
        {
            if (closeRequested != null && model != null && root != null && root.State == DialogState.Open)
            {
                model.ClickedButtonIndex = closeRequested.Value;
                root.Close();
            }
        }
    }
}
