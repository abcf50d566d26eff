/*
 * On start, instantiates the platform-specific challenge dialog prefab as a child of this object.
 */
using core.src.platform;
using UnityEngine;
using zen.src.menus;
namespace zen.src.match.monobehaviours.renderers.dialogs
{
	public class PlatformChallengeRenderer : MonoBehaviour
	{
		private void Start()
		{
			GameObjectUtil.Instantiate<GameChallengeDialogRenderer>(this.prefab.GetPrefab<GameChallengeDialogRenderer>(), base.transform);
		}

		[SerializeField]
		private OnDemandPlatformPrefab prefab;
	}
}
