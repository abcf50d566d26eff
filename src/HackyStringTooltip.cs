/*
 * Holds a tooltip's string and writes it to the serialized label on Awake and whenever Data is set
 * to a different value.
 */
using UnityEngine;
using solnerex.core.events;
using solnerex.core.input;
using solnerex.core.input.click;

public class HackyStringTooltip : MonoBehaviour
{
	private string _Data;

	[SerializeField] private FreeTypePluginTextArea label = null;

	public HackyStringTooltip()
	{
		
	}

	private void Awake()
    {
        updateLabel();
    }

	public string Data
    {
        get { return _Data; }
        set 
        {
            // An equal string skips the label write, so repeated assignments of the same text do
            // no work.
            if (_Data != value)
            {
                _Data = value; 
                updateLabel();
            }
        }
    }

    private void updateLabel()
    {
        label.Text = Data;
    }
}
