/*
 * Contract for a Transform-bound object that takes press events, updates with unscaled time and
 * reports cleanup readiness.
 */
using UnityEngine;

namespace solnerex.core.input.transforms {
    public interface IPressProcessor {
	    Transform Transform {get;}
	    bool ReadyForCleanUp {get;}
	    void Process(PressEvent evt);
	    void Update(float unscaledTime);
    }
}
