/*
 * Writes a stat's name and its value, formatted according to the stat's subtype, into two Text
 * fields.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.profile.rendering
{
    public class GeneralStatItemRenderer : MonoBehaviour
    {
        [SerializeField]
        private Text Name;
        [SerializeField]
        private Text Value;

        public void SetData(string name, GeneralStat stat) {
            Name.text = name;

            // Int and float values use their default ToString. A stat of any other subtype leaves
            // the previous value text unchanged.
            if (stat is IntGeneralStat) {
                Value.text = ((IntGeneralStat) stat).Value.ToString();
            } else if	(stat is FloatGeneralStat) {
                Value.text = ((FloatGeneralStat) stat).Value.ToString();
            } else if	(stat is StringGeneralStat) {
                Value.text = ((StringGeneralStat) stat).Value;
            }
        }
    }
}
