/*
 * Presents current and maximum mana attributes and formats them as a cached "current/max" string,
 * rebuilt only when the combined Version of the component and both attributes changes.
 */
using solnerex.core.attributes;
using solnerex.core.data.composition;

public class HydraMana : VersionedDataComponent
{

    private IAttribute<int?> current;

    private IAttribute<int?> max;

    private string text;

    private ulong cached;

    public HydraMana(IAttribute<int?> current, IAttribute<int?> max)
    {
        this.current = current;
        this.max = max;
    }

    public virtual int? Current
    {
        get { return current.Value; }
    }

    public virtual int? Max
    {
        get { return max.Value; }
    }

    public string Text
    {
        get
        {
            updateText();
            return text;
        }
    }

    private void updateText()
    {
        if (cached != Version)
        {
            cached = Version;

            // A missing value or a maximum of 0 or less yields "0/0"; current 3 with max 5 yields
            // "3/5".
            if (Current != null && Max != null && Max > 0)
            {
                text = string.Format("{0}/{1}", Current.Value, Max.Value);
            }
            else
            {
                text = "0/0";
            }
        }
    }

    public override ulong Version
    {
        get { return base.Version + current.Version + max.Version; }
    }

    protected virtual void destroy()
    {
        current = null;
        max = null;
    }
}
