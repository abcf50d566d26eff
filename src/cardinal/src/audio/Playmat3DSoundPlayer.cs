/*
 * Manages sounds placed on the playmat as a render requester. PlayOnEntity creates a holder
 * GameObject at the preferred height and queues a Playmat3DSound for it. Each updateCards pass
 * starts any queued sounds, moves each holder to its entity's render transform and collects
 * finished sounds. Cleanup runs after that loop ends, destroying the holders and removing their
 * sounds from the live list, so the list is not changed while it is being iterated.
 */
using System.Collections.Generic;
using UnityEngine;
using solnerex.core.rendererManagement;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement.configData;
using solnerex.core.match;

namespace cardinal.src.audio
{
	public class Playmat3DSoundPlayer : RenderRequester
	{
        [SerializeField]
        private float preferredY;

        public override int Layer => 5;

        private List<Playmat3DSound> sounds = new List<Playmat3DSound>();
        /// <summary>
        /// Finished sounds wait here until the loop over sounds ends, because removing items from a
        /// List during foreach throws.
        /// </summary>
        private List<Playmat3DSound> soundsToCleanUp = new List<Playmat3DSound>();

        public Playmat3DSound PlayOnEntity(string audioID, EntityComponent entity, bool followEntity)
        {
            var transform = new GameObject().transform;
            transform.name = string.Format("3DPlaymatSound_{0}", audioID);
            var globalTransform = GlobalTransform.IdentityTransform;
            // Resets the new holder to the identity transform before its height is overridden.
            globalTransform.ApplyToTransform(transform);

            // Keeps x and z and forces y to preferredY, so every holder sits at the same height.
            transform.position = new Vector3(transform.transform.position.x, preferredY, transform.transform.position.z);
            
            var sound = new Playmat3DSound(audioID, entity, transform, followEntity);
            sounds.Add(sound);
            return sound;
        }

        protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
        {
            playSounds(cards);

            if (soundsToCleanUp.Count > 0)
                cleanupSounds();
        }

        private void playSounds(IDictionary<DataComposition, VisibilityConfiguration> cards)
        {
            foreach(var sound in sounds)
            {
                if (!sound.IsStarted)
                {
                    sound.Play();
                }

                // When no config is returned for the entity, the holder keeps its last position.
                var config = getConfig(cards, sound.Entity);
                if (config != null)
                {
                    // A sound that does not follow its entity is placed once, on the first pass
                    // that finds a config; a following sound is moved on every pass.
                    if (sound.FollowEntity || sound.NeverPositioned)
                    {
                        sound.NeverPositioned = false;
                        config.Transform.ApplyToTransform(sound.Parent);
                        sound.Parent.position = new Vector3(sound.Parent.transform.position.x, preferredY, sound.Parent.transform.position.z);
                    }
                }

                // InCleanup keeps the same finished sound from being added twice to
                // soundsToCleanUp.
                if (sound.IsDone && !sound.InCleanup)
                {
                    sound.InCleanup = true;
                    soundsToCleanUp.Add(sound);
                }
            }
        }

        private void cleanupSounds()
        {
            foreach(var sound in soundsToCleanUp)
            {
                // The holder is destroyed, and the sound is dropped from sounds so later passes no
                // longer play or position it.
                Destroy(sound.Parent.gameObject);
                sounds.Remove(sound);
            }
            soundsToCleanUp.Clear();
        }
    }
}
