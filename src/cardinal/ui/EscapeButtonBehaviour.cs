/*
 * Turns a released Escape key into the EscapePressed event on every platform except Android, and
 * silences that event while scenes change. As a scene transition handler it blocks the event when
 * fading out and unblocks it when fading in, reporting both fades complete at once on layer 0.
 * Start must run before either fade, because both fades use the notifier that Start finds.
 */
using UnityEngine;
using System.Collections;
using cardinal.src.common;
using solnerex.core;
using cardinal.src.scenes;
using System.Collections.Generic;

namespace cardinal.ui
{
    public class EscapeButtonBehaviour : MonoBehaviour, IHandleSceneTransition
    {
        public const string EscapePressed = "EscapePressed";

        EventNotifierManager eventNotifierManager;

        void Start()
        {
            eventNotifierManager = Finder.FindOrThrow<EventNotifierManager>();
        }
        
        void Update()
        {
            if (Application.platform != RuntimePlatform.Android &&
                Input.GetKeyUp(KeyCode.Escape))
            {
                eventNotifierManager.RaiseEvent(EscapePressed);
            }
        }

        public static EscapeButtonBehaviour Find()
        {
            return Finder.FindOrThrow<EscapeButtonBehaviour>();
        }

        #region IHandleSceneTransition

        bool IHandleScreenIntroTransition.FadeInComplete
        {
            get { return true; }
        }

        bool IHandleScreenOutroTransition.FadeOutComplete
        {
            get { return true; }
        }

        IEnumerator IHandleScreenOutroTransition.FadeOut(SceneTransitionType targetSceneType)
        {
            // The block is keyed by this instance's ID, so the matching UnBlock lifts only this
            // component's block.
            eventNotifierManager.Block(EscapePressed, GetInstanceID());
            yield break;
        }

        IEnumerator IHandleScreenIntroTransition.FadeIn()
        {
            eventNotifierManager.UnBlock(EscapePressed, GetInstanceID());
            yield break;
        }

        int IHandleScreenIntroTransition.FadeInLayer
        {
            get { return 0; }
        }

        int IHandleScreenOutroTransition.FadeOutLayer
        {
            get { return 0; }
        }

        #endregion
    }
}
