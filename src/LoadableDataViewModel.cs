/// <summary>
/// View model for one loading task holding a description and a float progress; both property
/// setters call markDirty, while the constructor sets the description field directly.
/// </summary>
public class LoadableDataViewModel : VersionedModel
{
    public string _description;
    private float _progress;

    public bool viewDisplaying;

    public LoadableDataViewModel(string desc)
    {
        this._description = desc;
    }

    public string Description
    {
        get { return _description; }
        set { _description = value; markDirty(); }
    }

    public float Progress
    {
        get { return _progress; }
        set { _progress = value; markDirty(); }
    }

    public override string ToString()
    {
        return string.Format("LoadableDataViewModel ({0})", this._description);
    }
}
