/*
 * Renders one play-history entity as a list item. Setting Data flags a refresh, and the next
 * Update with non-null Data picks one of three displays. The ring root is used when the entity's
 * unlocalized name is "ringArea", the card root for card entities, and the avatar for anything
 * else. The chosen SubscriptionProvider receives the entity, and the effects child receives the
 * entity's effects. Cards that carry a creation source also show localized "created by" text. The
 * IListItem members expose the same Data without a type for the list.
 */
using System;
using cardinal.src.data;
using solnerex.core.data;
using solnerex.core.layout.itemlist;
using solnerex.core.match;
using hydra.match;
using UnityEngine;


namespace game.src.match.history {
    public class MatchHistoryEntityRender : MonoBehaviour, IHydraItemRenderer<PlayHistoryEntity> {
        [SerializeField]
        private TriggeredInstantiator ringRoot;

        [SerializeField]
        private TriggeredInstantiator cardRoot;

        [SerializeField]
        private SubscriptionProvider avatar;

        [SerializeField]
        private FreeTypePluginTextArea createdBy = null;

        [SerializeField]
        private MatchHistoryEffectsRender effects = null;

        private PlayHistoryEntity data;
        private bool              dirty;

        public PlayHistoryEntity Data {
            get { return data; }
            set {
                if(data != value) {
                    data  = value;
                    dirty = true;
                }
            }
        }

        private void Awake() {
            createdBy.Text = null;
        }

        private void Update() {
            // Null Data leaves dirty set, so the refresh waits until non-null data arrives.
            if(dirty && Data != null) dirtyUpdate();
        }

        private void dirtyUpdate() {
            dirty = false;

            SubscriptionProvider subscription = null;
            string creationSourceText = null;
            // This test comes before the card test, so an entity that matches both uses the ring
            // display.
            if(Data.FalseEntity.GetOne<NameData>().UnlocalizedName == "ringArea") {
                subscription = ringRoot.Instantiate<SubscriptionProvider>();
                avatar.gameObject.SetActive(false);
                cardRoot.gameObject.SetActive(false);
                ringRoot.gameObject.SetActive(true);    
            } else if(EntityUtil.IsCard(Data.FalseEntity)) {
                avatar.gameObject.SetActive(false);
                cardRoot.gameObject.SetActive(true);
                ringRoot.gameObject.SetActive(false);
                subscription = cardRoot.Instantiate<SubscriptionProvider>();
                // Disabling the instantiated card's Collider stops clicks and raycasts from
                // reaching it.
                subscription.GetComponent<Collider>().enabled = false;
                
                CreatedCardSourceData createdData;
                if(Data.FalseEntity.TryGetOne(out createdData) && createdData.HasSource) {
                    // Only cards can set creation text; ring and avatar entries clear the label
                    // because creationSourceText stays null.
                    creationSourceText = L.LT("playmat.createdby.description", createdData.LocalizedSource);
                }            
            } else {
                avatar.gameObject.SetActive(true);
                cardRoot.gameObject.SetActive(false);
                ringRoot.gameObject.SetActive(false);
                subscription = avatar;
            }

            effects.SetEffects(Data.Effects);

            if(subscription != null) {
                subscription.Data = Data.FalseEntity;
                subscription.gameObject.SetActive(true);
            }



            createdBy.Text = creationSourceText;
        }

        #region ListItem

        /// <summary>
        /// Values that aren't a PlayHistoryEntity become null through as, and the renderer keeps
        /// its last content because Update skips null Data.
        /// </summary>
        object IListItem.Data {
            get { return Data; }
            set { Data = value as PlayHistoryEntity; }
        }

        /// <summary>
        /// Selection and index are stored but are not read by this class.
        /// </summary>
        bool IListItem.Selected { get; set; }

        int IListItem.Index { get; set; }

        GameObject IGameObject.gameObject {
            get { return gameObject; }
        }

        Transform IGameObject.transform {
            get { return transform; }
        }

        #endregion
    }
}
