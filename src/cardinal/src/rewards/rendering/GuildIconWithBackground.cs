/*
 * Shows a guild icon and a matching background sprite for a nullable guild model. Update calls the
 * refresh every frame, so a new Model takes effect on the next frame. A null model, or a guild
 * with no case below, clears both images.
 */
using solnerex.core.data;
using hydra.enums;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.rewards.rendering
{
    public class GuildIconWithBackground : MonoBehaviour, IView<Guilds?>, IGameObject
    {
        [SerializeField] private Sprite fightersIcon;
        [SerializeField] private Sprite thievesIcon;
        [SerializeField] private Sprite magesIcon;
        [SerializeField] private Sprite fightersBG;
        [SerializeField] private Sprite thievesBG;
        [SerializeField] private Sprite magesBG;
        [SerializeField] private Image iconImage;
        [SerializeField] private Image bgImage;

        /// <summary>
        /// Refreshes every frame instead of relying only on the render callback.
        /// </summary>
        private void Update()
        {
            OnWillRenderObject();
        }

        /// <summary>
        /// Only the icon is resized to its sprite's native size; the background keeps its size.
        /// </summary>
        private void OnWillRenderObject()
        {
            Sprite icon = null;
            Sprite bg = null;
            if (Model != null)
            {
                switch (Model.Value)
                {
                    case Guilds.Fighters:
                        icon = fightersIcon;
                        bg = fightersBG;
                        break;
                    case Guilds.Mages:
                        icon = magesIcon;
                        bg = magesBG;
                        break;
                    case Guilds.Thieves:
                        icon = thievesIcon;
                        bg = thievesBG;
                        break;
                }
            }
            iconImage.sprite = icon;
            iconImage.SetNativeSize();
            bgImage.sprite = bg;
        }

        public Guilds? Model { get; set; }
        GameObject IGameObject.gameObject { get { return this.gameObject; } }
        Transform IGameObject.transform { get { return this.transform; } }
    }
}
