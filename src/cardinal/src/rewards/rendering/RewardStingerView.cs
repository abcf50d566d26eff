/*
 * Chooses a stinger view by the model's runtime type. Generic and quest stingers each spawn a view
 * from their own instantiator and pass it the model cast to that view's type; any other model gets
 * null.
 */
using System.Collections;
using UnityEngine;

using cardinal.src.rewards.data;
using cardinal.src.rewards.rendering.stingers;

namespace cardinal.src.rewards.rendering
{
	public class RewardStingerView : MonoBehaviour, IStingerView<RewardStinger>
	{
		[SerializeField]
		private TriggeredInstantiator genericInstantiator;
		
		[SerializeField]
		private TriggeredInstantiator questInstantiator;
		
		public bool Visible = true;
		
		public Coroutine Play(RewardStinger model)
        {
			if(model is GenericRewardsStinger)
			{
				return StartCoroutine (playCoroutine<GenericRewardStingerView, GenericRewardsStinger>(this.genericInstantiator, model));
			}

            else if(model is QuestRewardsStinger)
            {
                return StartCoroutine(this.playCoroutine<QuestRewardStingerView, QuestRewardsStinger>(this.questInstantiator, model));
            }
			
            return null;
        }

        /// <summary>
        /// The coroutine ends in the frame it starts, so a caller yielding on it does not wait for
        /// the spawned view's animation.
        /// </summary>
        private IEnumerator playCoroutine<V, M>(TriggeredInstantiator instantiator, RewardStinger model) where V : MonoBehaviour, IStingerView<M>
            where M : RewardStinger
        {
			var instantiated = (instantiator.Instantiate().GetComponent<V>());
			instantiated.Play((M)model);
			yield break;
        }
    }
}
