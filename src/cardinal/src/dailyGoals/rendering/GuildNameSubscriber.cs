/*
 * On each dirty update, shows the object only when the guild name text matches the enum name of
 * the guild set in the inspector.
 */
using cardinal.src.rewards.data;
using hydra.enums;
using UnityEngine;

namespace cardinal.src.dailyGoals.rendering
{
    public class GuildNameSubscriber : VersionedSubscriber<GuildNameData>
    {
        [SerializeField] private Guilds requiredGuild;
        protected override void dirtyUpdate()
        {
            this.gameObject.SetActive(model.Value == requiredGuild.ToString());
        }
    }
}
