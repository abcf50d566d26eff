using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

namespace cardinal.src.campaign.cinemas
{
    /// <summary>
    /// A transcript that one or more Ikkuju talks in a comic strip. Each transcript will have a series of text and
    /// audio files used to play it.
    /// </summary>
    public class Transcript
    {
		//The time that the UI panel is displayed from the first spokenline
		//Only used for timed transcripts
		[JsonName("uiTime")] public float UITime;

        //The audio file. If this property has a value then the sound plays sequentially per line you aren't allowed
		//to change line times by hand.
		[JsonName("audio")] public string Audio = string.Empty;

        //Every single line that is going to be played as part of this transcript
        [JsonName("lines")] public List<SpokenLine> Lines = new List<SpokenLine>();

        /// <summary>
        /// Returns null when the asset is missing rather than an empty transcript.
        /// </summary>
        public static Transcript LoadFromResources(string path)
        {
            TextAsset tAsset = Resources.Load<TextAsset>(path);
            if (tAsset == null)
                return null;

            Transcript trans;
            JSON.Deserialize(tAsset.text, out trans);

            return trans;
        }
    }
}
