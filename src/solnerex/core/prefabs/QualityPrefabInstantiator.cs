/*
 * Keeps one child instance of a Resources prefab that follows the current quality level. Awake,
 * OnEnable and Update all call updateInstance, which reloads on the first call, when the level
 * changes, or in the editor when the prefab chosen for the level has been edited. getPrefab picks
 * the override for the level and falls back to defaultPrefab; it returns an empty name in edit
 * mode unless instantiateInEditMode is set. reload destroys the old instance and instantiates the
 * new one under this transform.
 */
namespace solnerex.core.prefabs
{
    using System;
    using UnityEngine;
    using System.Linq;

	[AddComponentMenu("SOLNEREX/LOD/Quality-based Prefabs"), ExecuteInEditMode]
	public class QualityPrefabInstantiator : MonoBehaviour
	{
        [Serializable]
        public class Override
        {
            public int Quality;
            public string Prefab;
            public Override(int quality, string prefab)
            {
                Quality = quality;
                Prefab = prefab;
            }
        }

		[SerializeField]
		string defaultPrefab = string.Empty;

		[SerializeField]
		Override[] overrides = new[] { new Override(0, string.Empty) };

		[SerializeField]
		bool instantiateInEditMode;

		GameObject instance;
		string lastPrefab;
		/// <summary>
		/// Forces the first updateInstance call to reload, and makes that reload clear every
		/// existing child.
		/// </summary>
		bool first = true;

		int lastQuality = -1;

		void Awake()
		{
			updateInstance();
		}
		
		void OnEnable()
		{
			updateInstance();
		}
		
		void Update()
		{
			updateInstance();
		}
		
		void updateInstance()
		{
			if (first || lastQuality != QualitySettings.GetQualityLevel())
			{
				reload();
			}
			else if (Application.isEditor)
			{
				// Here lastQuality equals the current level, so this check only catches inspector
				// edits to the override or default for that level.
				var newPrefab = getPrefab(lastQuality);
				if (lastPrefab != newPrefab)
				{
					reload();
				}
			}
		}

        string getPrefab(int quality)
        {
            string result;
            if (!Application.isPlaying && !instantiateInEditMode)
            {
                result = string.Empty;
            }
            else {
                result = defaultPrefab;

                var qualities = QualitySettings.names;
                // A level outside the names array keeps defaultPrefab and ignores every override.
                if (quality >= 0 && quality < qualities.Length)
                {
                    var name = qualities[quality];
                    foreach (var o in overrides)
                    {
                        var match = false;
                        // Overrides match by index or by level name. For example, with levels
                        // "Low","High","High" and current level 2, an override for 1 matches
                        // because both names are "High". The first match in array order wins.
                        if (o.Quality == quality)
                        {
                            match = true;
                        }
                        else if (o.Quality < 0 || o.Quality >= qualities.Length)
                        {
                            // An override index outside the quality levels is logged and skipped,
                            // and the loop moves on to the next override.
                            Debug.LogError(string.Format("Unexpected quality override: {0}={1}", o.Quality, o.Prefab), this);
                        }
                        else if (qualities[o.Quality] == name)
                        {
                            match = true;
                        }

                        if (match)
                        {
                            result = o.Prefab;
                            break;
                        }
                    }
                }
            }

            return result;
        }

		void reload()
		{
			if (first)
			{
				// When we're in first, it is almost certainly because we are copy/pasting from another QPI.
				GameObjectUtil.DestroyAllChildren(transform, null);
			}
			else if (instance != null)
			{
				GameObjectUtil.Destroy(instance);
			}
			
			// Cleared on both branches, so a failed load below leaves no stale reference.
			instance = null;
			
			var newQuality = QualitySettings.GetQualityLevel();
			
			var name = getPrefab(newQuality);

			if (!string.IsNullOrEmpty(name))
			{
				var prefab = Resources.Load<GameObject>(name);
				if (prefab == null)
				{
					// In edit mode a missing prefab is silent; only during play is it logged.
					if (Application.isPlaying)
					{
						Debug.LogError("Could not instantiate prefab " + name, this);
					}
				}
				else {
					// Checked in getPrefab: Application.isPlaying || instantiateInEditMode
					instance = GameObjectUtil.Instantiate(prefab, transform);
				}
			}

			// Recording the level and the name, including an empty one, lets updateInstance skip
			// reloading on later frames.
			first = false;
			lastQuality = newQuality;
			lastPrefab = name;
		}
	}
}
