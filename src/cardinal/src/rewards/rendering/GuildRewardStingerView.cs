/*
 * Shows a guild reward stinger. It fills in the guild's localized name, the new level and the
 * icon, fades in, then stays up for stayOpenDuration seconds or until any press starts. After that
 * it fades out and deactivates the icon. Play returns the started coroutine, so callers can yield
 * on the whole sequence.
 */
using System.Collections;
using cardinal.src.rewards.rendering.stingers;
using solnerex.core.input;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.rewards.rendering
{
    using cardinal.src.rewards.data;
    public class GuildRewardStingerView : MonoBehaviour, IStingerView<GuildRewardsStinger>
    {
        [SerializeField]
        private CanvasGroupFader fader = null;
        [SerializeField]
        private float stayOpenDuration = 1f;
        [SerializeField]
        private Text guildName = null;
        [SerializeField]
        private  Text newLevel = null;
        [SerializeField]
        private GuildIconWithBackground icon = null;
        
        public Coroutine Play(GuildRewardsStinger model)
        {
            return StartCoroutine(playCoroutine(model));
        }
        
        private IEnumerator playCoroutine(GuildRewardsStinger model)
        {
            guildName.text = L.LT($"guild.name.{EnumUtil.GetName(model.Guild)}");
            newLevel.text = model.NewLevel.ToString();
            icon.Model = model.Guild;
            
            // The stay-open time starts only after the fade in completes.
            yield return fader.FadeTo(1f);
            var input = InputManager.Find();
            var fadeOutTime = Time.time + stayOpenDuration;
            
            // Presses are checked once per frame after the fade in, so a press during the fade in
            // does not shorten the stay.
            while (Time.time < fadeOutTime)
            {
                if (input.AnyPressStarted)
                {
                    break;
                }
                yield return null;
            }
            yield return fader.FadeTo(0f);
            icon.gameObject.SetActive(false);
        }
    }
}
