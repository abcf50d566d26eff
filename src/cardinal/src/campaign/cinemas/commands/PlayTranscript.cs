using cardinal.src.audio;
using solnerex.core.commands;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace cardinal.src.campaign.cinemas.commands
{
	/// <summary>
	/// Plays the lines of a transcript on a renderer, either one after another with their sounds or on a timer.
	/// </summary>
	public class PlayTranscript : Command, IReceivesInterrupt
    {
        //The transcript we're playing and the renderer to render our commands on
		private readonly Transcript transcript;
        private readonly TranscriptRenderer renderer;


        //The sound that's playing right now
        private AudioObject currentlyPlayingVO;
        //If the object is skipped
        private bool skip;
        /// <summary>
        /// Start of a timed transcript; line times are seconds counted from this.
        /// </summary>
        private float startTime;

        //Create command for a transcript and the renderer that shows it
        public PlayTranscript(Transcript transcript, TranscriptRenderer renderer)
        {
            if (transcript == null)
                throw new ArgumentNullException("transcript");
            if (renderer == null)
                throw new ArgumentNullException("renderer");
            if (transcript.Lines == null)
                throw new ArgumentException("Transcript.Lines == null");

            this.transcript = transcript;
            this.renderer = renderer;
        }

        protected override IEnumerator execute()
        {
            // Gets replaced on both branches below.
            IEnumerator transcriptCommand = new Noop();
			renderer.Clear();

            //Sequential lines run when there are sounds associated with them
            if (transcript.Lines.Any(lineHasSound))
                transcriptCommand = SequentialTranscript();
            //If a transcript has a time that a line should play then we'll use a timer to trigger it
            else
                transcriptCommand = TimedTranscript();

            while (transcriptCommand.MoveNext())
                yield return transcriptCommand.Current;
		}

        IEnumerator SequentialTranscript()
        {
            foreach (SpokenLine line in transcript.Lines)
            {
                renderer.Render(line);
                if (line.HasSound)
                    currentlyPlayingVO = AudioUtil.Play(line.Sound);

                float endTime = 0;
                if (currentlyPlayingVO != null)
                {
                    endTime = Time.time + currentlyPlayingVO.clipLength;
                    line.playedSound = true;
                }
                else
                    endTime = Time.time + 3;

                // Reset per line so a skip affects only the current line.
                skip = false;

                while (Time.time < endTime && !skip)
                {
                    yield return null;
                }

                if (skip && currentlyPlayingVO != null)
                    currentlyPlayingVO.Stop();
            }

            renderer.Clear();
        }

        IEnumerator TimedTranscript()
        {
            if (transcript.Lines.Count > 0)
            {
               List<SpokenLine> currentLines = new List<SpokenLine>();
               // The set holds the lines still waiting; they may come due in any order, and
               // several may come due in one frame.
               HashSet<SpokenLine> lines = new HashSet<SpokenLine>(transcript.Lines);
		        startTime = Time.time;

                // Start when the UI panel becomes visible
                float endTime = startTime + transcript.UITime;

                while (lines.Count > 0) //As long as there's a line that is supposed to play check if it's ready or not
                {
                    //Add all lines that we are going to display
                    currentLines.AddRange(lines.Where(readyToPlay));

                    //If there's a line to play for this frame
                    if (currentLines.Count > 0)
                    {
                        lines.RemoveWhere(currentLines.Contains);
                        foreach (var line in currentLines)
                        {
                            //If a time transcript has a sound associated with it then the transcript will hitch because the sound will be played once when the text appears!
                            if (!line.playedSound && line.HasSound)
                                UnityEngine.Debug.LogWarning("Timed Transcripts can't have audio files in the lines: " + line.Sound);
                            renderer.Render(line);
                        }
                    }

                    yield return null;
                }

                //Wait for the fade time left on the UI panel
                while(Time.time < endTime)
                {
                    yield return null;
                }

                renderer.Clear();
            }
        }

        bool readyToPlay(SpokenLine line)
        {
            // Lines with the default time of -1 or with 0 are due on the first frame.
            return Time.time - startTime >= line.Time;
        }

        bool lineHasSound(SpokenLine line)
        {
            return !string.IsNullOrEmpty(line.Sound);
        }

        /// <summary>
        /// Force a line to complete, if there's a sound it'll be stopped.
        /// </summary>
        public void SkipLine()
        {
            skip = true;
        }

        /// <summary>
        /// Only stops the sound; the line loops are not ended by this.
        /// </summary>
        public void Interrupted()
        {
            if (currentlyPlayingVO != null)
            {
                currentlyPlayingVO.Stop();
            }
        }
    }
}
