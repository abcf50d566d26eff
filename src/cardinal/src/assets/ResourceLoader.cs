/*
 * Loads an asset of type T from Resources by name, and only when needed. Setting AssetName to a
 * different value calls markDirty. Reading Asset reloads only when Version differs from the
 * version cached at the last load, so repeated reads cost nothing. An empty name yields a null
 * asset, and a failed load logs a warning.
 */
using UnityEngine;

namespace cardinal.src.assets
{
	public class ResourceLoader<T> : VersionedModel where T : UnityEngine.Object
	{
		private string assetName = null;
		public string AssetName
		{
			get
			{
				return assetName;
			}

			set
			{
				if( assetName != value )
				{
					assetName = value;
					markDirty();
				}
			}
		}

		public readonly string AssetPathFormat = null;

		protected T asset = null;
		public T Asset
		{
			get
			{
				updateAsset();
				return asset;
			}
		}

		private ulong cachedVersion = 0;

		public ResourceLoader(string assetPathFormat)
		{
			// An empty format falls back to "{0}", so the name is the full path. With the format
			// "Cards/{0}" and the name "ace", the path is "Cards/ace".
			if( string.IsNullOrEmpty(assetPathFormat) )
    		{
				AssetPathFormat = "{0}";
    		}
    		else
    		{
				AssetPathFormat = assetPathFormat;
    		}
		}

		void updateAsset()
		{
			if( cachedVersion != this.Version )
			{
				cachedVersion = this.Version;

	            if( string.IsNullOrEmpty(assetName) )
	            {
	                asset = null;
	            }
	            else
	            {
	                string path = string.Format( AssetPathFormat, AssetName );
					loadAsset(path);
                
	                if( asset == null )
	                {
						Debug.LogWarning( string.Format("Could not find {0} {1}", typeof(T).Name, path) );
	                }
	            }
	        }
		}

		/// <summary>
		/// Loads the asset at the full Resources path into asset.
		/// </summary>
		protected virtual void loadAsset(string fullPath)
		{
			asset = Resources.Load(fullPath, typeof(T)) as T;
		}
	}
}
