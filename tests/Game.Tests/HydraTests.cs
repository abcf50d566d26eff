using hydra.attributes;
using solnerex.core.attributes;
using solnerex.core.localization;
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
    }
}
