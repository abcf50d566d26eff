/*
 * Internal contract for being told which component was selected.
 */
using solnerex.core.data.composition;
using solnerex.core.rendererManagement.configData;
using UnityEngine;

namespace cardinal.src.ui {
    interface ISelectionProvider {
        void SignalSelected(Component selectedObject);
    }
}
