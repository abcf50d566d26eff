/*
 * Gives an element origin-centred bounds sized by a serialized vector. Setting Size writes that
 * vector. The Bounds getter rebuilds its cache whenever the cached size differs from it, so a
 * SetBounds with another size lasts only until the next read.
 */
using UnityEngine;

public class MonoElement : MonoBounds, IDWDSizableElement
{
    [SerializeField]
    [HideInInspector]
    private Vector3 size;
    private Bounds? _Bounds;

    public override Bounds Bounds
    {
        get
        {
            if (!_Bounds.HasValue || _Bounds.Value.size != size)
            {
                _Bounds = new Bounds(Vector3.zero, size);
            }
            return _Bounds.Value;
        }
    }

    public void SetBounds(Vector3 size)
    {
        _Bounds = new Bounds(Vector3.zero, size);
    }

    [ExposeProperty]
    public virtual Vector3 Size
    {
        get { return base.Size; }
        set { size = value; }
    }

    protected override void OnDrawGizmosSelected()
    {
        GizmosUtil.DrawWireCube(this, new Color(0.80784315f, 0.08627451f, 1f));
    }
}
