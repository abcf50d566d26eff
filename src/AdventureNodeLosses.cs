/*
 * Shows a loss marker for a node whose FailCount is set from outside, redrawing only when the
 * value changes.
 */
using UnityEngine;

public class AdventureNodeLosses : MonoBehaviour
{
    [SerializeField] GameObject root;
    [SerializeField] GameObject[] lossRoots;

    public int FailCount;
    private int? cachedFailCount;

    void Awake()
    {
        setLosses(0);
    }

    void Update()
    {
        if (cachedFailCount != FailCount || !cachedFailCount.HasValue)
        {
            cachedFailCount = FailCount;
            setLosses(FailCount);
        }
    }

    private void setLosses(int losses)
    {
        root.SetActive(losses > 0);
        for (int i = 0; i < lossRoots.Length; ++i)
        {
            // Exactly one slot is lit: a count of 2 activates only lossRoots[1]. A count beyond
            // the array shows the root with no slot.
            lossRoots[i].SetActive(losses == (i + 1));
        }
    }
}
