/*
 * Wrappers over AudioController.Play that return null without calling it when the sound name is
 * null or empty.
 */
using UnityEngine;

namespace solnerex.core.audio
{
    public static class AudioUtil
    {
        public static AudioObject Play( string sound, Transform parent = null )
        {
            AudioObject rval = null;

            if( string.IsNullOrEmpty(sound) )
            {
                rval = null;
            }
            else if( parent != null )
            {
                // With a parent, the controller is passed that parent; otherwise the sound is
                // played without one.
                rval = AudioController.Play( sound, parent ); 
            }
            else
            {
                rval = AudioController.Play( sound ); 
            }

            return rval;
        }

        public static AudioObject Play( string sound, Vector3 globalPosition )
        {
            AudioObject rval = null;
            
            if( string.IsNullOrEmpty(sound) )
            {
                rval = null;
            }
            else
            {
                rval = AudioController.Play( sound ); 
                
                if( rval != null )
                {
                    // Only a non-null result is moved, and its localPosition is set to the given
                    // vector.
                    rval.transform.localPosition = globalPosition;
                }
            }
            
            return rval;
        }
    }
}
