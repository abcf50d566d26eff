/*
 * Holds one public Transform, MatchEnd, that is set in the inspector or by code.
 */
using UnityEngine;
using cardinal.src.dialogs;

class DialogRoot : MonoBehaviour {
    public Transform MatchEnd = null;
}
