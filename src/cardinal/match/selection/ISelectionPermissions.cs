/*
 * Reports whether the current selection may be cancelled, confirmed or passed.
 */
using UnityEngine;

namespace cardinal.match.selection {
    public interface ISelectionPermissions {
        bool AllowCancel { get; }
        bool AllowConfirm { get; }
        bool AllowPass { get; }
    }
}
