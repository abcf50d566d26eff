using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The mulligan countdown's text.
/// </summary>
public class MulliganTimer : MonoBehaviour
{
    [SerializeField]
    private Text label;

    public void Set(string text)
    {
        label.text = text;
    }
}
