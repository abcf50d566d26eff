/*
 * Flags placements that still use this component by logging a warning in Start that names the
 * component to use instead for the chosen entity. Because of ExecuteInEditMode, Start also runs in
 * the editor, so the warning appears while editing a scene as well as in play. The component does
 * nothing beyond logging.
 */
using solnerex.core.data;
using solnerex.core.data.providers;
using UnityEngine;

[ExecuteInEditMode]
public class HydraMatchDataSubscriptionProvider : MonoBehaviour {
    [SerializeField]
    EntityNames entityName = EntityNames.Player1Deck;

    enum EntityNames {
        Player1Player,
        Player1Deck,
        Player1Discard,
        Player1Enchantments,
        Player1Hand,
        Player1Lane1,
        Player1Lane2,
        Player1RemoveFromGame,
        Player2Player,
        Player2Deck,
        Player2Discard,
        Player2Enchantments,
        Player2Hand,
        Player2Lane1,
        Player2Lane2,
        Player2RemoveFromGame,
        Playmat,
        /// <summary>
        /// Playmat takes 16 and this jumps to 19, so 17 and 18 have no member and the later ones
        /// run from 20 to 24. Unity stores the serialized field as its number, so renumbering would
        /// change what existing scenes select.
        /// </summary>
        PlaymatLane1 = 19,
        PlaymatLane2,
        Player1Reactions,
        Player2Reactions,
        Player1SpellArea,
        Player2SpellArea
    };

    void Start() {
        switch(entityName) {
            case EntityNames.Playmat:
                Debug.LogWarning("Deprecated! Replace with PlaymatObject.", this);
                break;
            case EntityNames.PlaymatLane1:
            case EntityNames.PlaymatLane2:
                Debug.LogWarning("Deprecated! Replace with PlaymatPileObject.", this);
                break;
            case EntityNames.Player1Player:
            case EntityNames.Player2Player:
                Debug.LogWarning("Deprecated! Replace with PlayerObject.", this);
                break;

            case EntityNames.Player1Deck:
            case EntityNames.Player1Discard:
            case EntityNames.Player1Enchantments:
            case EntityNames.Player1Hand:
            case EntityNames.Player1Lane1:
            case EntityNames.Player1Lane2:
            case EntityNames.Player1RemoveFromGame:
            case EntityNames.Player2Deck:
            case EntityNames.Player2Discard:
            case EntityNames.Player2Enchantments:
            case EntityNames.Player2Hand:
            case EntityNames.Player2Lane1:
            case EntityNames.Player2Lane2:
            case EntityNames.Player2RemoveFromGame:
            case EntityNames.Player1Reactions:
            case EntityNames.Player2Reactions:
            case EntityNames.Player1SpellArea:
            case EntityNames.Player2SpellArea:
                Debug.LogWarning("Deprecated! Replace with PlayerPileObject.", this);
                break;
            // Reached only by a number with no member, such as 17 or 18.
            default:
                Debug.LogWarning("Deprecated! Replace with an EntityObject of some flavor.", this);
                break;
        }
    }
}
