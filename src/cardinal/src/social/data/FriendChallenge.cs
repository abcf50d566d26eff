/*
 * Mutable state of a friend challenge between two Friend records: the chosen deck, the match
 * request path, a waiting flag and the error text. Cancellation is one-way. Cancel records a
 * failure type once, after which Canceled is true and FailureType can be read. A second Cancel
 * throws, and so does reading FailureType before any Cancel.
 */
using System;
using cardinal.src.social.provider;
using solnerex.core.deck;
using solnerex.core.matchmaking.messages.incoming;
using UnityEngine;

namespace cardinal.src.social.data {
   public class FriendChallenge
   {
      public readonly Friend Challenger;
      public readonly Friend Challengee;

      public SerializableDeck SelectedDeckForChallenge;
      public string MatchRequestPath;
      public bool WaitingOnResponse = false;
      public string Error = string.Empty;

      private MatchRequestFailureType? failureType;

      public FriendChallenge(Friend challenger, Friend challengee, string matchRequestPath = null)
      {
         Challenger = challenger;
         Challengee = challengee;
         MatchRequestPath = matchRequestPath;
      }

      /// <summary>
      /// Decided by comparing the challenger's account with the signed-in account.
      /// </summary>
      public bool PlayerIsChallenger
      {
         get
         {
            return Challenger.IsPlayer;
         }
      }

      public bool Canceled
      {
         get
         {
            return failureType.HasValue;
         }
      }
      public MatchRequestFailureType FailureType
      {
         get
         {
            if(!failureType.HasValue) {
               throw new InvalidOperationException("Cancel has not been called.");
            }
            return failureType.Value;
         }
      }
      public void Cancel(MatchRequestFailureType reason)
      {
         if (Canceled) {
            throw new InvalidOperationException("Cancel can't be called more than once.");
         }

         failureType = reason;
      }
   }
}
