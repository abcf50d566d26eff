/*
 * Supplies the display name for an account. A guest that has a screen name gets that screen name
 * as localizable text, and anyone else gets the account username. The result is cached in one
 * LocalizedString and rebuilt only when the combined version of the account, the guest data and
 * the screen-name attribute changes. Both name() and Version refresh the cache first, so readers
 * never see a stale name.
 */
using cardinal.src.account;
using solnerex.core.account;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.localization;

namespace cardinal.account
{
   public class ScreenNameData : NameLookup, IVersionedModel
   {
      private ulong cachedVersion;
      private readonly AccountComponent account;
      private readonly AccountGuestData guestData;
      private readonly ReadOnlyAttribute<string> screenName;
      
      private readonly LocalizedString value = new LocalizedString();
      
      public ScreenNameData(AccountComponent account, AccountGuestData guestData, ReadOnlyAttribute<string> screenName)
      {
         this.account = account;
         this.guestData = guestData;
         this.screenName = screenName;
      }
      
      protected override string name()
      {
         updateValue();
         return value;
      }
      
      private void updateValue()
      {
         // The sum of the three source versions acts as the cache key: with versions 3, 1 and 2
         // the key is 6, and a screen-name bump to 3 makes it 7, which forces a rebuild.
         ulong newVersion = account.Version + guestData.Version + screenName.Version;
         if (cachedVersion != newVersion)
         {
            cachedVersion = newVersion;
            if (guestData.IsGuest && screenName.Value != null)
            {
               value.Set(new LocalizableText(screenName.Value));
            }
            else
            {
               value.Set(account.Username);
            }
         }
      }
      
      public override DataComponent Clone()
      {
         // The clone shares the same three sources but starts with its own empty cache.
         return new ScreenNameData(account, guestData, screenName);
      }

      public override ulong Version
      {
         get
         {
            updateValue();
            // Adding the text's own version means observers see a change whenever the displayed
            // name is reset.
            return base.Version + value.Version;
         }
      }
   }
}
