/*
 * On Start, finds the game audio resolver and hands it the resource list assigned in the
 * inspector, to be pooled.
 */
using UnityEngine;
using System.Collections.Generic;
using solnerex.core;

namespace lotus
{
    public class CacheAudio : MonoBehaviour
    {
        /// <summary>
        /// Assigned in the inspector and passed to PoolItems unchanged.
        /// </summary>
        public List<GameAudioResolver.ResolverResource> resources = null;

        void Start()
        {
            GameAudioResolver resolver = Finder.FindOrThrow<GameAudioResolver>();
            if (resolver != null)
            {
                resolver.PoolItems(resources);
            }
               
        }
    }
}
