/*
 * Command that asks the session to forget a device and waits for an answer. It subscribes to the
 * acknowledgement and to disconnects, then writes the request for the given ID or, if none is
 * given, the device's own identifier. It then polls each frame until either event arrives or the
 * optional timeout expires, and removes both listeners.
 */
using System.Collections;
using solnerex.core.commands;
using solnerex.core.session;
using cardinal.login.messages.incoming;
using cardinal.login.messages.outgoing;
using UnityEngine;
using solnerex.core;
using cardinal.src.foyer;
using cardinal.src.login.messages.incoming;
using cardinal.src.login.messages.outgoing;

namespace cardinal.src.login.commands
{
    public class ForgetDeviceCommand : Command
    {
        private readonly float timeout;
        private readonly string deviceID;

        private bool waiting;

        /// <summary>
        /// A timeout of zero or less, as with the default -1, means waiting has no time limit.
        /// </summary>
        public ForgetDeviceCommand(string deviceID = null, float timeout = -1f)
        {
            this.deviceID = deviceID;
            this.timeout = timeout;
        }

        protected override IEnumerator execute()
        {
            var sessionProvider = Finder.FindOrThrow<SessionProvider>();
            sessionProvider.AddListener<ForgetDeviceAck>(handle);
            sessionProvider.AddListener<SessionProvider.Disconnected>(handle);
            // Set before the request is written, so a reply handled during Write is not
            // overwritten by this assignment.
            waiting = true;
            
            sessionProvider.Write(new ForgetDevice(deviceID ?? OverridableDeviceID.DeviceUniqueIdentifier));

            // Unscaled time keeps the timeout running even when the game's time scale is zero.
            float start = Time.unscaledTime;
            while(waiting)
            {
                if(timeout > 0 && Time.unscaledTime > start + timeout)
                {
                    waiting = false;
                }
                else
                {
                    yield return null;
                }
            }
            sessionProvider.RemoveListener<ForgetDeviceAck>(handle);
            sessionProvider.RemoveListener<SessionProvider.Disconnected>(handle);

        }

        void handle(ForgetDeviceAck msg)
        {
            waiting = false;
        }

        void handle(SessionProvider.Disconnected evt)
        {
            waiting = false;
        }
    }
}
