/*
 * Plain data class for a tutorial prompt: title, prompt text, instructions, an optional Vector2
 * position, button labels and a voiceover blocking flag.
 */
namespace solnerex.core.match {
    using JsonFx.Json;
    using UnityEngine;

    public class TutorialPrompt
    {
        [JsonName("title")]
        public string Title;

        [JsonName("prompt")]
        public string Prompt;

        /// <summary>
        /// The JSON key 'instructionString' maps to the field named Instructions.
        /// </summary>
        [JsonName("instructionString")]
        public string Instructions;

        [JsonName("position")]
        public Vector2? Position;

        [JsonName("buttons")]
        public string[] Buttons;

        [JsonName("blockOnVoiceover")]
        public bool BlockOnVoiceOver;
    }
}
