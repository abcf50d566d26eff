using JsonFx.Json;

namespace cardinal.src.campaign.cinemas
{
    /// <summary>
    /// A spoken line that makes up a part of a Transcript. This transcript can be displayed over an image.
    /// </summary>
    public class SpokenLine
    {
        //True if the sound for this lines has been played, used to check if there are any unexpected audio files bein played to prevent hitching during timed transcripts
        public bool playedSound;

        //Who says this line
        [JsonName("speaker")] public string Speaker = string.Empty;

        //What did they say?
        [JsonName("text")] public string Text = string.Empty;

        //If a clip is played as part of this line
        [JsonName("sound")] public string Sound = string.Empty;

		//If the transcript is timebased then this determines when it plays.
		//Can't be used in conjunction with a transcripts audio file
		[JsonName("time")] public float Time = -1;

        //Is there an audio file associated with this line?
        public bool HasSound { get { return !string.IsNullOrEmpty(Sound); } }
    }
}
