/*
 * Requests that one card be shown at this object's world transform on render layer 110; with Card
 * unset, updateCards adds nothing.
 */
using System.Collections.Generic;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;

public class OpponentSpellArea : RenderRequester {

    public DataComposition Card;

    public override int Layer {
        get {
            return 110;
        }
    }

    protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards) {
        if(null != Card) {
            VisibilityConfiguration config = getConfig(cards, Card);
            config.Transform = new GlobalTransform(transform);
            config.Show = true;
        }
    }
}
