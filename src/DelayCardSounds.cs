using UnityEngine;

/// <summary>
/// The scene object that card sound packs find to hold back their card sounds.
/// </summary>
public class DelayCardSounds : MonoBehaviour
{
}
