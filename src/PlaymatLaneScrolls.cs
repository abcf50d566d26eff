/*
 * Places lane scroll prefabs under the two lane roots according to the widths of the two playmat
 * lanes. Initialize picks one resource name per lane from the pair of widths, and configureScrolls
 * loads and instantiates each non-null name under its root.
 */
using solnerex.core.match;
using UnityEngine;

public class PlaymatLaneScrolls : MonoBehaviour {
    private const string lane1width8Prefab = "lanescroll_L_8";
    private const string lane1width6Prefab = "lanescroll_L_6";
    private const string lane1width4leftPrefab = "lanescroll_L_4_Left";
    private const string lane1width4centerPrefab = "lanescroll_L_4_Center";
    private const string lane1width2Prefab = "lanescroll_L_2";

    private const string lane2width4Prefab = "lanescroll_R_4";
    private const string lane2width2centerPrefab = "lanescroll_R_2_Center";
    private const string lane2width2rightPrefab = "lanescroll_R_2_Right";
    private const string lane1width6centerPrefab = "lanescroll_L_6_Center";
    [SerializeField]private Transform lane1Root;
    [SerializeField]private Transform lane2Root;

    private void Awake() {
        // Awake passes null prefab names, so no scroll is placed under either lane.
        configureScrolls(null, null);
    }

    /// <summary>
    /// Seven width pairs are handled. For example, widths 4 and 2 put the left-aligned width-4
    /// scroll under lane 1 and the centered width-2 scroll under lane 2; any other pair throws
    /// ArgumentException.
    /// </summary>
    public void Initialize(EntityComponent lane1, EntityComponent lane2) {
        var l1 = lane1.GetOne<PlaymatLaneData>();
        var l2 = lane2.GetOne<PlaymatLaneData>();
        // A width of 0 for lane 2 leaves that lane without a scroll, and lane 1 then uses its
        // centered variant for widths 6 and 4.
        if (l1.Width == 8 && l2.Width == 0) {
            configureScrolls(lane1width8Prefab, null);
        } else if (l1.Width == 6 && l2.Width == 2) {
            configureScrolls(lane1width6Prefab, lane2width2rightPrefab);
        } else if (l1.Width == 6 && l2.Width == 0) {
            configureScrolls(lane1width6centerPrefab, null);
        } else if (l1.Width == 4 && l2.Width == 4) {
            configureScrolls(lane1width4leftPrefab, lane2width4Prefab);
        } else if (l1.Width == 4 && l2.Width == 2) {
            configureScrolls(lane1width4leftPrefab, lane2width2centerPrefab);
        } else if (l1.Width == 4 && l2.Width == 0) {
            configureScrolls(lane1width4centerPrefab, null);
        } else if (l1.Width == 2 && l2.Width == 2) {
            configureScrolls(lane1width2Prefab, lane2width2centerPrefab);
        } else {
            throw new System.ArgumentException($"Unexpected lane widths: {l1.Width},{l2.Width}");
        }
    }

    /// <summary>
    /// A null name skips that lane.
    /// </summary>
    private void configureScrolls(string lane1, string lane2) {
        if (lane1 != null) {
            GameObjectUtil.Instantiate(Resources.Load(lane1), lane1Root);
        }
        if (lane2 != null) {
            GameObjectUtil.Instantiate(Resources.Load(lane2), lane2Root);
        }
    }
}
