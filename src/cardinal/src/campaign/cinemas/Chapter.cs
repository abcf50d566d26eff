/*
 * Holds a chapter's transcripts and ally info, deserialized from a JSON text asset in Resources
 * that is keyed by an image name. LoadFromResources builds the path, deserializes it, then runs
 * validateTranscript, which only logs errors for transcripts that mix timed lines with sounds. A
 * missing asset returns null after logging an error; nothing is thrown.
 */
using solnerex.core.progression;
using JsonFx.Json;
using UnityEngine;

namespace cardinal.src.campaign.cinemas
{
    /// <summary>
    /// Encapsulates everything to do with a chapter.
    /// </summary>
    public class Chapter
    {
        /// <summary>
        /// For image "ch1" the asset path is "Campaign/Transcripts/movie/ch1".
        /// </summary>
        private const string RESOURCES_PATH = "Campaign/Transcripts/movie/{0}";
        /// <summary>
        /// Appended to the image name to form post-match movie keys, with the choice index added
        /// after it for choice transcripts.
        /// </summary>
        public const string POSTMATCH_PATH_TAG = "_PostMatch";

		[JsonName("preGame")] public Transcript PreGame;
        [JsonName("postGame")] public Transcript PostGame;

        /// <summary>
        /// Indexed by choice index, so entry 0 belongs to the first choice.
        /// </summary>
        [JsonName("postChoice")] public Transcript[] PostChoice;
        [JsonName("postChoiceScenarioID")] public ScenarioID PostChoiceScenarioID;

        [JsonName("joinedAlly")] public AllyInfo AllyInfo;

        //Loads a chapter from a filepath string
        public static Chapter LoadFromResources(string image)
        {
            string videoPath = string.Format(RESOURCES_PATH, image);
            Chapter chapterData;
            var transcriptAsset = Resources.Load<TextAsset>(videoPath);
            if (transcriptAsset == null)
            {
                // A missing asset skips validation below and the caller receives null.
                chapterData = null;
                Debug.LogError("Failure trying to load Chapter transcript from " + videoPath);
            }
            else
            {
                JSON.Deserialize(transcriptAsset.text, out chapterData);
            }

            //Validate the transcript for common errors that could be hard to find
            if (chapterData != null)
                validateTranscript(chapterData, videoPath);

            return chapterData;
        }

        /// <summary>
        /// Used to look for issues where if a timed transcript has a sound a console error is logged so
        /// that it can be corrected
        /// </summary>
        private static void validateTranscript(Chapter chapter, string path)
        {
            // Reused for each transcript; every section below overwrites it before reading it.
            bool timedTranscript = false;
            if (chapter.PreGame != null && chapter.PreGame.Lines.Count > 0)
            {
                // The first line's Time decides whether the whole transcript counts as timed. Time
                // defaults to -1, and a first line at exactly 0 also counts as untimed.
                timedTranscript = chapter.PreGame.Lines[0].Time > 0;
                foreach (SpokenLine line in chapter.PreGame.Lines)
                {   
                    // Logs once per line with a sound, so a timed transcript with three sounded
                    // lines logs three errors.
                    if (timedTranscript && line.HasSound)
                        Debug.LogError(string.Format("The pregame transcript for the file at the path {0} has a sound when another line has a time. Transcripts should all have times or all have sounds, not both!", path));
                }
            }
            
            if (chapter.PostGame != null && chapter.PostGame.Lines.Count > 0)
            {
                timedTranscript = chapter.PostGame.Lines[0].Time > 0;
                foreach (SpokenLine line in chapter.PostGame.Lines)
                {
                    if (timedTranscript && line.HasSound)
                        Debug.LogError(string.Format("The post game transcript for the file at the path {0} has a sound when another line has a time. Transcripts should all have times or all have sounds, not both!", path));
                }
            }

            if (chapter.PostChoice != null)
            {
                foreach (Transcript choice in chapter.PostChoice)
                {
                    if (choice.Lines.Count > 0)
                    {
                        // Example: a first line at Time 2.5 with a sound on the third line logs
                        // one error for this choice.
                        timedTranscript = choice.Lines[0].Time > 0;
                        foreach (SpokenLine line in choice.Lines)
                        {
                            if (timedTranscript && line.HasSound)
                                Debug.LogError(string.Format("A chapter choice transcript for the file at the path {0} has a sound when another line has a time. Transcripts should all have times or all have sounds, not both!", path));
                        }
                    }
                }
            }
        }
    }
}
