/*
 * Logs a message tagged with this component on start, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MatchVictoryDisplay : MonoBehaviour
{
  void Start ()
  {
    Debug.Log ( "DELETE ME", this );
  }
}
