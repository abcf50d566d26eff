/// <summary>
/// Places every child card of Entity at this object's own transform, which is an identity local
/// transform converted to global. Only the first child is shown, and only when showCards is set.
/// Nothing is updated while the object is inactive in the hierarchy or Entity is null, and Layer
/// comes from the serialized _layer.
/// </summary>
public class TopCardPileArea : cardinal.match.render.MatchCardsRequester
{
	[UnityEngine.SerializeField]
	private MatchCardLayer _layer = MatchCardLayer.PlayAreas;

	override public int Layer { get { return (int)_layer; } }

	public solnerex.core.match.EntityComponent Entity { get; set; }

	override protected void updateCards(System.Collections.Generic.IDictionary<solnerex.core.data.composition.DataComposition, solnerex.core.rendererManagement.configData.VisibilityConfiguration> cards)
	{
		if(!gameObject.activeInHierarchy || Entity == null)
			return;
		for(var i = 0;i < Entity.Children.Count;i++)
		{
			var child = Entity.Children[i];
			GlobalTransform cardTransform;
			var localTransform = LocalTransform.IdentityTransform;
			cardTransform = localTransform.ToGlobal(transform);
			var config = getConfig(cards,child.Composition);
			config.Transform = cardTransform;
			config.Show = showCards && i == 0;
		}
	}
}
