/*
 * Drives one UI button that confirms or passes the current selection offer through the shared
 * HydraSelectionControl, which it fetches in Start along with that control's button model. Update
 * rebuilds the button's state only when the model's version changes; it then sets interactability,
 * the label and the action a later click will run. Confirm wins over pass when both are allowed.
 */
using UnityEngine;
using UnityEngine.UI;
using cardinal.match.selection;

[RequireComponent(typeof(Button))]
public class HydraActionImageButton : MonoBehaviour
{
    [SerializeField] Text label;

    Action clickAction;
    HydraSelectionControl selection;

    /// <summary>
    /// Start replaces this instance with the control's shared Buttons model, so later version
    /// checks follow that model.
    /// </summary>
    SelectionButtonsModel model = new SelectionButtonsModel();
    Button button;
    ulong cached;

    enum Action
    {
        NONE,
        Confirm,
        Pass
    }

    void Start()
    {
        button = gameObject.GetComponent<Button>();
        button.onClick.AddListener(handleClick);

        selection = HydraSelectionControl.Get();
        model = selection.Buttons;
    }

    void Update()
    {
        // cached starts at zero, so a model whose version is still zero is not applied until its
        // version moves.
        if (cached != model.Version)
        {
            cached = model.Version;
            bool allowed = false;
            SelectionLabels labelType = SelectionLabels.NONE;
            clickAction = Action.NONE;
            if (model.AllowConfirm)
            {
                allowed = true;
                labelType = model.ConfirmLabel;
                clickAction = Action.Confirm;
            }
            else if (model.AllowPass)
            {
                allowed = true;
                labelType = model.PassLabel;
                clickAction = Action.Pass;
            }

            // When neither action is allowed, clickAction stays NONE, so even a click that gets
            // through reaches no branch in handleClick.
            button.interactable = allowed;

            if (label != null)
            {
                if (labelType == SelectionLabels.NONE)
                {
                    // A null text clears the label when the chosen action has no label.
                    label.text = null;
                }
                else
                {
                    label.text = EnumUtil.LocalizeValue(labelType);
                }
            }
        }
    }

    void handleClick()
    {
        switch (clickAction)
        {
            case Action.Confirm:
                selection.Confirm();
                break;
            case Action.Pass:
                selection.Pass();
                break;
        }
    }
}
