/*
 * Loads a texture by name into the sibling MovieRenderer as a still image, building the resource
 * path from a format pattern.
 */
using cardinal.src.assets;
using solnerex.core.util;
using UnityEngine;

namespace cardinal.src.movies
{
    [RequireComponent(typeof(MovieRenderer))]
    public class StaticMovieImageLoader : MonoBehaviour
    {
        [SerializeField]
        private string assetPath = "Campaign/MissionImages/{0}";

        private MovieRenderer movie;

        private ResourceLoader<Texture2D> loader;

        private void Start()
        {
            movie = GetComponent<MovieRenderer>();
            loader = new ResourceLoader<Texture2D>(assetPath);
            
        }

        public void SetImage(string movieName)
        {
            // Must run after Start, because Start creates the loader and caches the renderer.
            loader.AssetName = movieName;
            movie.DisplayStaticTexture(loader.Asset);
        }
    }
}
