/*
 * Data types for tutorial messages: a value struct holding a message's text, voice-over flags and
 * close method, and a Voiceover subclass that also records whether the message is removed when
 * playback ends, read from the removeWhenVOFinished JSON key.
 */
using solnerex.core.eventTriggers.clientActions;
using solnerex.core.localization;
using JsonFx.Json;
using System;

namespace cardinal.src.tutorials
{
    public struct TutorialMessageModel : IEquatable<TutorialMessageModel>
    {
        /// <summary>
        /// How the player closes the message: with its OK button, by itself (after the
        /// voice-over), or with a click anywhere.
        /// </summary>
        public enum TutorialCloseMethod
        {
            OK,
            Auto,
            OnClick
        }

        public LocalizedString Text;
        public bool CloseAfterVO;
        public bool HasVO;
        public TutorialCloseMethod CloseMethod;
        /// <summary>
        /// The voice-over key is the same as the text's localization key, and it is null when there
        /// is no text.
        /// </summary>
        public string VOKey { get { return Text != null ? Text.Key : null; } }

        #region IEquatable<TutorialMessageModel> Implementation
        /// <summary>
        /// Compares all four stored fields; VOKey is derived from Text, so it is covered too.
        /// </summary>
        public bool Equals( TutorialMessageModel other )
        {
            return Text == other.Text && CloseAfterVO == other.CloseAfterVO && HasVO == other.HasVO && CloseMethod == other.CloseMethod;
        }
        #endregion
    }

    public class VoiceoverWithMessage : Voiceover
    {
        [JsonName("removeWhenVOFinished")]
        public readonly bool RemoveWhenVOFinished;

        public VoiceoverWithMessage(string voFile, bool blocking, bool removeWhenVOFinished) : base(voFile, blocking)
        {
            this.RemoveWhenVOFinished = removeWhenVOFinished;
        }
    }
}
