/*
 * Renders one dialog button from a SimpleDialogButtonModel, and raises a bubbling Clicked event
 * carrying itself when clicked, so an ancestor dialog can read its Index. dirtyUpdate copies the
 * model's label text and enabled flag onto the serialized label and skinned button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using solnerex.core.ui.ugui.button;
using solnerex.core.events;

public class DialogButtonRender : VersionedView<SimpleDialogButtonModel>, solnerex.core.data.IView<SimpleDialogButtonModel>, IGameObject
{
    [SerializeField]
    ButtonSkinText buttonLabel = null;

    [SerializeField]
    private core.ui.ugui.SkinnedButton button = null;

    [NonSerialized]
    public int Index = -1;

    protected virtual void Awake()
    {
        if (buttonLabel != null)
        {
            buttonLabel.Text = null;
        }
    }

    protected override void dirtyUpdate()
    {
        if (buttonLabel != null)
        {
            if (Model.Label == null)
            {
                buttonLabel.Text = null;
            }
            else
            {
                buttonLabel.Text = Model.Label.DisplayText;
            }
        }

        button.Interactable = Model.Enabled;
    }

    public void Click()
    {
        // A missing model still lets the click through; only a model with Enabled false suppresses
        // it.
        if (Model == null || Model.Enabled)
        {
            transform.DispatchEvent(new Clicked(this));
        }
    }

    public class Clicked : BubbleEvent
    {
        public readonly DialogButtonRender Button;
        
        public Clicked(DialogButtonRender button)
        {
            Button = button;
        }
    }

    GameObject IGameObject.gameObject { get { return gameObject; } }
    Transform IGameObject.transform { get { return transform; } }
}
