// Stand-in for the audio toolkit's resolver hook: a scene component that loads the clip of a
// sub-item before it plays.
namespace solnerex.core._3rdParty.AudioToolkit
{
    public static class AudioToolkit
    {
        public interface IResolver
        {
            void Resolve(AudioSubItem item);
        }
    }
}
