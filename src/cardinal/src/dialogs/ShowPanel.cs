/*
 * Command that instantiates a dialog prefab under a given RectTransform, opens it with the data,
 * and keeps executing until the dialog reports CLOSED, then destroys its game object. It also
 * exposes the instance's state and a Close method through IShowDialog so callers can watch or end
 * the panel.
 */
using System.Collections;

using solnerex.core.commands;
using solnerex.core.data.composition;
using UnityEngine;

namespace cardinal.src.dialogs
{
    public class ShowPanel : Command, cardinal.src.ui.commands.IShowDialog, System.Collections.IEnumerator
    {
        private readonly RectTransform root;
        private readonly IDialog prefab;
        private readonly DataComposition data;
        private IDialog instance;
        

        public ShowPanel(RectTransform root, IDialog prefab, DataComposition data)
        {
            this.root = root;
            this.prefab = prefab;
            this.data = data;
        }

        protected override IEnumerator execute()
        {
            instance = prefab.Instantiate(root);
            instance.Open(data);
            while (instance.State != DialogState.CLOSED)
            {
                yield return null;
            }
            Object.Destroy(instance.gameObject);
        }


        public DialogState State
        {
            // Reports CLOSED until execution has instantiated the panel.
            get { return instance!=null ? instance.State : DialogState.CLOSED; }
        }

        public void Close()
        {
            // Requires execution to have started; before that there is no instance.
            instance.Close();
        }

        bool cardinal.src.ui.commands.IShowDialog.Completed
        {
            get { return Completed; }
        }

        bool cardinal.src.ui.commands.IShowDialog.Started
        {
            get { return Started; }
        }

    }
}
