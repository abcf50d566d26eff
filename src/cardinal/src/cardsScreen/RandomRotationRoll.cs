/*
 * Gives the Animator a random "Random0to1" value between 0 and 1, once, at start.
 */
using UnityEngine;

namespace cardinal.src.cardsScreen
{
    [RequireComponent(typeof(Animator))]
    public class RandomRotationRoll : MonoBehaviour
    {
        private void Start()
        {
            GetComponent<Animator>().SetFloat("Random0to1", Random.value);
        }
    }
}
