/*
 * Command built from a PlayerTimedOut message. When the timed-out account is the local player's,
 * it takes the pending rewind command from the PrescienceAuthority, which clears it there, and
 * runs it by yielding it. For any other account, or when no rewind command is pending, it only
 * logs.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.match.prediction;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.match.commands;
using cardinal.src.match.selection;
using hydra.enums;
using UnityEngine;

namespace cardinal.src.match.commands.messageCommands
{
    public class PlayerTimedOutCommand : Command
    {
        private readonly AccountID accountID;

        public PlayerTimedOutCommand(AccountID accountID)
        {
            this.accountID = accountID;
        }

        /// <summary>
        /// Message-based constructor that passes the message's AccountID to the main constructor.
        /// </summary>
        [MessageCommandConstructor]
        public PlayerTimedOutCommand(PlayerTimedOut message) : this(message.AccountID)
        {
        }

        protected override IEnumerator execute()
        {
            Debug.Log("PlayerTimedOut!");
            if (Finder.FindOrThrow<HydraMatchData>().SelfAccountID == accountID) //If the Timed Out player is the local player
            {
                var prescienceAuthority = Finder.FindOrThrow<PrescienceAuthority>();
                var rewindPredictions = prescienceAuthority.GetRewindCommandAndClear();

                if (rewindPredictions != null)
                {
                    Debug.Log("Rewinding!");
                    yield return rewindPredictions;
                }
            }


        }

    }
}
