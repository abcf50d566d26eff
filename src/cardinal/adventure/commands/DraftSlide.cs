/*
 * Moves the deck editor's draft slider from a given start alignment, or from its current one if
 * none is given, to an end alignment. It finishes once whatever drives the slide clears the
 * Animating flag.
 */
using solnerex.core.commands;
using System.Collections;

namespace cardinal.adventure.commands
{
    public class DraftSlide : Command
    {
        private readonly Align? start;
        private readonly Align end;
        private readonly IDeckEditorModel model;

        public DraftSlide(IDeckEditorModel model, Align start, Align end)
        {
            this.model = model;
            this.start = start;
            this.end = end;
        }

        public DraftSlide(IDeckEditorModel model, Align end)
        {
            this.model = model;
            start = null;
            this.end = end;
        }

        protected override IEnumerator execute()
        {
            DraftSlideData slider = model.Composition.GetOne<DraftSlideData>();

            // Waits out a slide already in progress so its Previous and Current are not
            // overwritten mid-animation.
            if(slider.Animating)
            {
                while(slider.Animating)
                {
                    yield return null;
                }
            }

            if(start != null)
            {
                slider.Previous = (Align)start;
            }
            else
            {
                slider.Previous = slider.Current;
            }

            slider.Current = end;
            // When start and end match there is nothing to animate, and the loop below ends at
            // once.
            slider.Animating = !(slider.Current == slider.Previous);

            while(slider.Animating)
            {
                yield return null;
            }
        }
    }
        
}
