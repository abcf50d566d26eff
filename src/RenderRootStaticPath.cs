/*
 * Component whose transform a RenderRoot copies onto itself on every update. It also exposes a
 * serialized end point.
 */
using solnerex.core.data;
using solnerex.core.data.composition;
using UnityEngine;

public class RenderRootStaticPath : MonoBehaviour
{
    [SerializeField]
    private Vector3 animationEndPoint;

    public Vector3 AnimationEndPoint
    {
        get { return animationEndPoint; }
    }
}
