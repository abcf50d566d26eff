/*
 * Has no members; its attribute makes Unity add a CreateHeirarchicalInputContext next to it.
 */
using solnerex.core.input.context;
using UnityEngine;

namespace zen {
    [RequireComponent(typeof(CreateHeirarchicalInputContext))]
    public class ActivePlayerLanternHeirarchy : MonoBehaviour {
    }
}
