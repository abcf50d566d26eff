using UnityEngine;

namespace solnerex.core.hockeyapp
{
    /// <summary>
    /// The crash reporter's user: who the reports are sent for.
    /// </summary>
    public class HockeyAppProvider : MonoBehaviour
    {
        public string UserID { get; set; }

        public string Contact { get; set; }
    }
}
