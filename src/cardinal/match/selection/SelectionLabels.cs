/*
 * Selection button labels, with NONE at zero, for mulligan, end turn and second-step choices.
 */
using UnityEngine;

namespace cardinal.match.selection {
    public enum SelectionLabels {
        NONE,
        MulliganConfirm,
        MulliganPass,
        EndTurn,
        Step2Cancel,
        Step2Confirm,
        Step2Pass
    }
}
