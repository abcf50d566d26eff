/*
 * Passes the screen's width-to-height ratio to the Animator once, at Start, so later resizes are
 * not reflected.
 */
using UnityEngine;
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement.configData;
using solnerex.core.rendererManagement;
using solnerex.core.match;
using solnerex.core.match.selection;
using solnerex.core.data;
using src.match.renderManagement.flavoredRenderProvider;
using zen.data;

namespace zen.src.zen.match.renderer {
    [RequireComponent(typeof(Animator))]
    public class AspectRatioAnimator : MonoBehaviour {
        void Start () {
            // The float cast avoids integer division: 1920 by 1080 gives about 1.78 rather than 1.
            GetComponent<Animator>().SetFloat("AspectRatio", Screen.width / (float)Screen.height);
        }
    }
}
