/*
 * Shows its game object only while the associated guild's value equals the name of the guild set
 * in the inspector, and hides it otherwise.
 */
using cardinal.src.rewards.data;
using hydra.enums;
using UnityEngine;

namespace cardinal.src.dailyGoals
{
    public class AssociatedGuildSubscriber : Subscriber<AssociatedGuild>
    {
        [SerializeField] private Guilds requiredGuild;
        protected override void modelChanged()
        {
            gameObject.SetActive(model.Value == requiredGuild.ToString());
        }
    }
}
