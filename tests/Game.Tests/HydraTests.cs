using System;
using System.Collections.Generic;
using hydra.attributes;
using hydra.data.account;
using solnerex.core.account;
using solnerex.core.attributes;
using solnerex.core.localization;
using solnerex.core.settings.serverSettings;
using zen.attributes;
using Xunit;

namespace Game.Tests
{
    public class HydraTests
    {
        [Fact]
        public void HydraAttributeTableTypesServerKeysFromCoreAndHydraFields()
        {
            // The card game's table: core fields and its own, by number, as the server sends them.
            var attributes = new MutableAttributes(HydraAttributes.Definitions);
            ReadOnlyAttributes read = attributes;

            attributes.SetAttribute(HydraAttributes.GoldCurrency.Factory(250));
            Assert.Equal(250, read.GetAttribute(HydraAttributes.GoldCurrency).Value);
            Assert.IsAssignableFrom<IAttribute<CardSFX>>(read.GetAttribute(HydraAttributes.HydraSFX.Key));
            Assert.IsAssignableFrom<IAttribute<LocalizableText>>(read.GetAttribute(CoreAttributes.Name.Key));
            Assert.Same(CoreAttributes.Name, HydraAttributes.Name);
            Assert.Null(read.GetAttribute(1));
        }
    
        [Fact]
        public void TheAccountProviderBuildsTheAccountWithItsServerSettings()
        {
            // The account as the server's account message gives it.
            var attributes = new MutableAttributes(ZenAttributes.Definitions);
            attributes.SetAttribute(ZenAttributes.AccountSettings.Factory(new Dictionary<int, int> { { 4, 1 } }));
            var id = new AccountID(Guid.NewGuid());
            IAccountFactory factory = new HydraAccountProvider();

            AccountComponent account = factory.Create(new SerializableAccount { Username = "ann", AccountID = id, Attributes = attributes });

            Assert.Equal("ann", account.Username);
            Assert.Equal(id, account.AccountID);
            var settings = account.GetOne<ServerSettingsData>();
            int value;
            Assert.True(settings.TryGetValue(4, out value));
            Assert.Equal(1, value);
            Assert.False(settings.TryGetValue(5, out value));
        }
    }
}
