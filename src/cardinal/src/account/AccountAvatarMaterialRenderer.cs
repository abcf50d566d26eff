/*
 * Sets the attached MeshRenderer's material to the avatar material of the account's active
 * character. Start runs as a coroutine: it reads the active character ID from the account, then
 * walks every archetype looking for an avatar whose AvailableCharacterID matches it. The first
 * match that also has a proxy archetype has its material bundle loaded by the
 * ClientCharacterBundleName key, and the loaded asset is assigned. If nothing matches, the
 * renderer keeps its current material.
 */
using System.Collections;
using System.Collections.Generic;

using solnerex.core;
using solnerex.core.account;
using solnerex.core.archetypes;
using solnerex.core.progression;
using solnerex.u5bundles.bundles;

using hydra.attributes;


using UnityEngine;
using cardinal.src.avatars;


namespace cardinal.src.account
{
    [RequireComponent(typeof(MeshRenderer))]
    public class AccountAvatarMaterialRenderer : MonoBehaviour
    {
        private IEnumerator Start()
        {
            var account = Finder.Find<AccountComponent>();
            var activeCharacterID = ((ArchetypeID)account[HydraAttributes.ActiveCharacter].Value);
            var playerAvatarProvider = PlayerAvatarProvider.Find();
            BundleLoader<Material> characterAvatarBundleLoader = null;

            // Null entries in the archetype table are skipped.
            IEnumerator<ArchetypeComponent> avatarArchetypes = Finder.Find<Archetypes>().All.Values.GetEnumerator();
            while (avatarArchetypes.MoveNext()) {
                var avatarArchetype = avatarArchetypes.Current;
                if (avatarArchetype == null) {
                    continue;
                }
                // This only logs; the archetype is then skipped by the check below because it has
                // no character ID.
                if (playerAvatarProvider.playerAvatarArchetypes.Contains(avatarArchetype.ID) && avatarArchetype[PlayerAttributes.AvailableCharacterID] == null) {
                    Debug.LogErrorFormat(this, "'{0}' archetype in avatars is missing an Avatar Character ID, this needs to match with the ID assigned in the 'availableCharacters' list in the player progression archetypes!", avatarArchetype.Name);
                }
                if (avatarArchetype[PlayerAttributes.AvailableCharacterID] == null || avatarArchetype[PlayerAttributes.AvailableCharacterID] != activeCharacterID) {
                    continue;
                }
                // A matching avatar without a proxy archetype is logged and skipped, and the
                // search goes on to later archetypes.
                if (avatarArchetype[HydraAttributes.ProxyArchetype] == null) {
                    Debug.LogErrorFormat(this, "Proxy archetype is missing for avatar '{0}', this is used to hook in the basic character definitions, please set the attribute!", avatarArchetype.Name);
                    continue;
                }
                var shaderKey = avatarArchetype[HydraAttributes.ClientCharacterBundleName];
                characterAvatarBundleLoader = BundleLoader<Material>.FromKey(shaderKey);
                // Suspends the coroutine until the bundle has loaded, so Asset is ready on the
                // next line.
                yield return characterAvatarBundleLoader.WaitFor();

                var mat = characterAvatarBundleLoader.Asset;

                var renderer = GetComponent<MeshRenderer>();
                renderer.material = mat;

                // Stops after the first applied material, so later matching archetypes are
                // ignored.
                break;
            }
            yield break;
        }
    }
}
