/*
 * Six scenario kinds; Invalid is 3, with MovieNode and LootNode after it.
 */
using UnityEngine;
namespace hydra.enums
{
    public enum ScenarioTypes
    {
        Game,
        Signpost,
        Root,
        Invalid,
        MovieNode,
        LootNode
    }
}
