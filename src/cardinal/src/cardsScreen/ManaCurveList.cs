/*
 * In Awake, creates eight copies of the prefab under its own transform. The inclusive loop from 0
 * through 7 runs eight times, giving sibling indices 0 to 7.
 */
namespace cardinal.src.cardsScreen
{
    using cardinal.src.cardsScreen.data;
    using UnityEngine;

    public class ManaCurveList : MonoBehaviour
    {
        // Inspector fields

        [SerializeField]
        private GameObject prefab;

        // End inspector fields

        private void Awake()
        {
            for (int i = 0; i <= 7; i++)
            {
                GameObject instance = GameObjectUtil.Instantiate<GameObject>(this.prefab, this.transform);
            }
        }
    }
}
