using UnityEngine;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.localization;

[RequireComponent(typeof(FreeTypePluginTextArea))]
public class TruncatedNameDataRenderer : NameDataRenderer
{
    [SerializeField]
    private int maxCharacters;
    [SerializeField]
    private string truncationIndicator = "...";
    
    protected override void update()
    {
        base.update();

        if (Application.isEditor)
        {
            if (cachedIndicator != truncationIndicator || cachedMax != maxCharacters)
            {
                cachedMax = maxCharacters;
                cachedIndicator = truncationIndicator;
                markDirty();    
            }
        }
    }
    
    protected override void dirtyUpdate()
    {
        if (this.model.Name == null || maxCharacters < 1 || this.model.Name.Length <= maxCharacters)
        {
	        textArea.Text = this.model.Name;
        }
        else
        {
	        string str = this.model.Name.Substring(0, maxCharacters);
	        if (truncationIndicator != null)
		       str += truncationIndicator;
	        
	        textArea.Text = str;
        }
    }

    private ulong viewModelVersion = 1; //This should start at 1 so that the base gets used if it's set initially

    private void markDirty()
    {
        viewModelVersion += 1;
    }

    private int? cachedMax;
    private string cachedIndicator;

    protected override ulong version
    {
        get { return base.version + viewModelVersion; }
    }
}
