using solnerex.core.data.composition;

// a simple MonoBehaviour that can subscribe to a MonoBehaviour implementing DataComposition
public abstract class Subscriber<T> : Subscriber where T : DataComponent
{
    // auto reinitialization when the external bounds ref change
    // not public to make sure nothing else can initialize or modify it
    // this will allow us to make sure we use the properties
    private T _model;
    protected override DataComposition data
    {
        get { return base.data; }
        set
        {
            // The model is only replaced when the new composition holds a T; otherwise the
            // previous model stays.
            if (base.data != value)
            {
                base.data = value;
                T newModel;
                if (value.TryGetOne(out newModel))
                    model = newModel;
            }
        } 
    }
    
    // subclass accessible but protected model
    // we keep the ablity to do something when it changes
    // and we keep the ability to override it (allowing for hijacking/redirecting)
    public T Model { get { return _model; } }
    protected virtual T model
    {
        get { return _model; }
        set
        {
            // Null models throw ArgumentNullException, so a set model is never null.
            if (null == value) throw new System.ArgumentNullException();
            // modelChanged runs only on a real change, not when the same model is assigned again.
            if (_model != value)
            {
                _model = value;
                modelChanged();
            }
        }
    }
    // by default does nothing, but can be used to decouple updates
    protected virtual void modelChanged() {}
}
