/*
 * Holds per-colour sprite sets, edited as a serialized list, and looks them up by colour. Start
 * builds the dictionary from the list, so a lookup before Start, or for a colour with no entry,
 * returns null. If two entries share a colour, the later one in the list wins.
 */
using UnityEngine;
using System.Collections.Generic;

namespace lotus
{
    public class PlayerDataManager : MonoBehaviour
    {
        public List<PlayerViewData> playerViewDatas = new List<PlayerViewData>();

        private Dictionary<zen.enums.Colors, PlayerViewData> playerViewDataMap = new Dictionary<zen.enums.Colors, PlayerViewData>();

        private void Start() {
            foreach (PlayerViewData playerViewData in playerViewDatas) {
                playerViewDataMap[playerViewData.ColorID] = playerViewData;
            }
        }

        public PlayerViewData PlayerViewDataForColor(zen.enums.Colors colorID) {
            PlayerViewData playerViewData = null;
            playerViewDataMap.TryGetValue(colorID, out playerViewData);
            return playerViewData;
        }
    }

    [System.Serializable]
    public class PlayerViewData
    {
        public zen.enums.Colors ColorID;

        public Sprite PlayerIcon = null;

        public Sprite ElderGuardianPresentIcon = null;

        public Sprite GuardianOutlineIcon = null;

        public Sprite ElderGuardianOutlineIcon = null;

    }

}
