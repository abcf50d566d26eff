/*
 * Shows an InfoView popup while the pointer is held on this object. A press starts a coroutine
 * that waits the manager's tapDuration and then shows the view. A release, or another press, stops
 * any pending wait and transitions an open view out, so a tap shorter than tapDuration shows
 * nothing.
 */
using solnerex.core;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace lotus
{
    public class ShowInfoViewOnTapAndHold : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        private InfoView instance;

        [SerializeField]
        private string viewString = "";

        public Vector3 offset = Vector3.zero;

        [SerializeField]
        private Transform relativeTo = null;

        private IEnumerator holdRoutine = null;

        /// <summary>
        /// Without a set target, the popup is placed relative to this object.
        /// </summary>
        private void Start() {
            if (relativeTo == null) {
                relativeTo = transform;
            }
        }

        private IEnumerator doTapAndHold() {
            InfoViewManager infoViewManager = Finder.FindOrThrow<InfoViewManager>();
            yield return new WaitForSeconds(infoViewManager.tapDuration);
            instance = infoViewManager.Show(viewString, relativeTo, offset);
        }

        void IPointerDownHandler.OnPointerDown(PointerEventData eventData) {
            startRoutine();
        }

        /// <summary>
        /// Clearing both references keeps a later release from stopping or transitioning out the
        /// same coroutine or view a second time.
        /// </summary>
        private void clearRoutine() {
            if (holdRoutine != null) {
                StopCoroutine(holdRoutine);
                holdRoutine = null;
            }

            if (instance != null) {
                instance.TransitionOut();
                instance = null;
            }
        }

        private void startRoutine() {
            clearRoutine();

            holdRoutine = doTapAndHold();
            StartCoroutine(holdRoutine);
        }
        void IPointerUpHandler.OnPointerUp(PointerEventData eventData) {
            clearRoutine();
        }

    }

}
