/*
 * Exposes the BackButton in its children and destroys its own game object whenever the
 * selected-avatar model says the pick is forced.
 */
using cardinal.ui;

public class AvatarPickerBackButton : VersionedSubscriber<SelectedAvatarData>
{
    public BackButton BackButton
    {
        get { return GetComponentInChildren<BackButton>(); }
    }
    
    protected override void dirtyUpdate()
    {
        if (model.ForcePick)
            Destroy(gameObject);
    }
}
