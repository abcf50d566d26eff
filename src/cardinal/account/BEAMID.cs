using System;
using solnerex.core.account;
using solnerex.core.ids;
using hydra.attributes;

namespace cardinal.account
{
		/// <summary>
		/// Typed ID that can also be viewed as an AccountID built from the same value.
		/// </summary>
		public class BEAMID : TypedID<BEAMID>
    	{
			private AccountID accountID;

			public BEAMID(string id) : base(id)
			{

			}

			public BEAMID(Guid id) : base(id)
			{

			}
			
			public BEAMID(AccountID id) : base((Guid)id)
			{

			}

			//! \brief Since we want to end up using BEAMID as our AccountID, create one
			//!     if we haven't already. We need this to support existing code elsewhere.
			public AccountID AsAccountID
			{
				get
				{
					// Built on first access and cached, so repeated reads return the same
					// AccountID instance.
					if(accountID == null)
					{
						accountID = new AccountID(this._ID);
					}

					return accountID;
				}
			}

			/// <summary>
			/// Lets an account be used where a BEAMID is expected, by reading its associated BEAM
			/// account attribute.
			/// </summary>
			public static implicit operator BEAMID(solnerex.core.account.AccountComponent account)
			{
				return account.GetAttribute(HydraAttributes.AssociatedBEAMAccount).Value;
			}
    	}
}
