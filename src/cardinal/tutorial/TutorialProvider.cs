/*
 * Holds the current tutorial message and a version for polling consumers. Changing the message or
 * calling ResdisplayPrompt sets a dirty flag, and the next Version read bumps the count once, so
 * two changes between reads move it from 1 to 2. Loading a level clears the message.
 */
using cardinal.src.tutorials;
using solnerex.core;
using UnityEngine;

namespace cardinal.tutorial
{
	public class TutorialProvider : MonoBehaviour, IVersionedModel
	{
        TutorialMessageModel? message = null;
		public TutorialMessageModel? Message
        {
			get { return message; }
			set 
			{
				if (!message.Equals(value)) 
				{
					message = value;
					markDirty ();
				}
			}
		}
		
        bool dirty = false;
        ulong version = 1;

		void markDirty()
		{
			dirty = true;
		}

		public ulong Version 
        {
			get 
            {
				if (dirty) 
                {
					version++;
					dirty = false;
				}
				return version;
			}
		}

		public void ResdisplayPrompt()
		{
			markDirty ();
		}
			
        void OnLevelWasLoaded(int level)
        {
            Message = null;
		}

		public static TutorialProvider Find()
		{
			return Finder.FindOrThrow<TutorialProvider>();
		}
    }
}
