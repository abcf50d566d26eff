/*
 * Checks that the JSON layer round-trips messages in a name/value envelope, picks subclasses by a
 * name hint, writes some types as plain strings, and reports bad input. The constructor calls
 * ReflectionTypeInitializer.Initialize before every test, so each test starts from the same setup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using solnerex.core.archetypes;
using solnerex.core.data;
using solnerex.core.draft.serialization;
using Xunit;

public class JsonTests
{
    public JsonTests()
    {
        ReflectionTypeInitializer.Initialize();
    }

    [Fact]
    public void MessageIsWrittenInItsEnvelopeAndReadBackByItsName()
    {
        var inner = new MessageBundleMessage { messages = new object[] { "x", 2 } };
        string json = JSON.ToJSON(new MessageBundleMessage { messages = new object[] { inner } }, false);

        // The nested bundle shows that the envelope is applied at every level: the inner bundle is
        // written again as name and value, while the plain string and number inside it stay bare.
        Assert.Equal("{\"name\":\"MessageBundleMessage\",\"value\":{\"messages\":[{\"name\":\"MessageBundleMessage\",\"value\":{\"messages\":[\"x\",2]}}]}}", json);
        var read = (MessageBundleMessage)JSON.Deserialize(json);
        Assert.Equal(inner.messages, Assert.IsType<MessageBundleMessage>(Assert.Single(read.messages)).messages);
    }

    [Fact]
    public void TypeHintingReadsTheNamedSubclass()
    {
        var choice = Guid.NewGuid();
        // No envelope is used here: the name sits beside the object's own fields, and
        // selectionInfo carries its own name, so both the outer and the inner type come from these
        // hints.
        var read = JSON.Deserialize<DraftSubState>("{\"remainingPicks\":3,\"name\":\"Picking\",\"selectionInfo\":{\"name\":\"DefaultDraftSelectionInfo\",\"choices\":[\"" + choice + "\"],\"packNum\":2}}");

        var picking = Assert.IsType<Picking>(read);
        Assert.Equal(3, picking.RemainingPicks);
        var info = Assert.IsType<DefaultDraftSelectionInfo>(picking.SelectionInfo);
        Assert.Equal(2, info.PackNum);
        Assert.Equal(new ArchetypeID(choice), Assert.Single(info.Choices));
        // Writing the object back is checked only for one field, not for the whole text.
        Assert.Contains("\"remainingPicks\":3", JSON.ToJSON(picking, false));
    }

    [Fact]
    public void SerializedLikeTypesAreWrittenAsStringsAndBuiltFromThem()
    {
        var key = new ArchetypeID(Guid.NewGuid());
        var value = new ArchetypeID(Guid.NewGuid());
        string json = JSON.ToJSON(new Dictionary<ArchetypeID, ArchetypeID[]> { { key, new[] { value } } }, false);

        // The dictionary key and the array element are both written as bare strings equal to the
        // ID's ToString text, with no envelope around them.
        Assert.Equal("{\"" + key + "\":[\"" + value + "\"]}", json);
        Assert.Equal(value, Assert.Single(JSON.Deserialize<Dictionary<ArchetypeID, ArchetypeID[]>>(json)[key]));
    }

    [Fact]
    public void AnEffectIsReadFromItsOwnObjectWithItsName()
    {
        var source = Guid.NewGuid();
        // The effect's name and its fields share one object, and the card type is written as the
        // enum's ToString text.
        var effect = JSON.Deserialize("{\"name\":\"PlayCardEffect\",\"source\":\"" + source + "\",\"cardType\":\"" + hydra.enums.CardTypes.Spell + "\"}");

        var played = Assert.IsType<hydra.match.messages.PlayCardEffect>(effect);
        Assert.Equal(source.ToString(), played.Source.ToString());
        Assert.Equal(hydra.enums.CardTypes.Spell, played.CardType);
        // Name is expected to equal the name field that chose the type.
        Assert.Equal("PlayCardEffect", played.Name);
    }

    [Theory]
    [InlineData("{\"name\":\"MessageBundleMessage\",\"value\":{\"messages\":[1,}}")]
    public void MalformedInputGivesNullAndLogsTheError(string input)
    {
        var log = new StringWriter();
        TextWriter error = Console.Error;
        // Console.Error is redirected so the failure text can be read, and the finally block
        // restores it, so later tests write to the real stream even if the assertion throws.
        Console.SetError(log);
        try
        {
            Assert.Null(JSON.Deserialize<MessageBundleMessage>(input));
        }
        finally
        {
            Console.SetError(error);
        }
        // The logged line holds the whole input after its prefix.
        Assert.Contains("Failed to deserialize: " + input, log.ToString());
    }
}
