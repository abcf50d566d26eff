/*
 * Starts not denied, and once Deny is called, Denied stays true with no way to reset it.
 */
namespace solnerex.core.endorsement
{
    public class Request
    {
        public Request()
        {
            Denied = false;
        }

        public bool Denied { get; private set; }
        public void Deny()
        {
            Denied = true;
        }
    }
}
