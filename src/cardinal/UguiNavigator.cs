/*
 * Moves UI focus to the assigned InputField while Return or Tab is held.
 */
using UnityEngine;
using UnityEngine.UI;
 
namespace cardinal
{
    // move selection by pressing TAB or RETURN.
    public class UguiNavigator : MonoBehaviour
    {
        public InputField nextbutton;
 
        void Start()
        {
        }
 
        void Update()
        {
         
             // GetKey stays true on every frame the key is down, so Select repeats while the key
             // is held.
             if 
              ((UnityEngine.Input.GetKey(KeyCode.Return))
              ||
              (UnityEngine.Input.GetKey(KeyCode.Tab)))
            {
                if (nextbutton != null)
                {
                    nextbutton.Select();
                }
            }
        }
    }
}
