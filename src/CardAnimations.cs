/*
 * Central store of card animation clips and attack distances, and a factory for CardPathsAnimation
 * objects. Each Get...Move method creates a GameObject named after a clip and adds a
 * CardPathsAnimation to it. It parents that object under this component with a zeroed transform,
 * initializes it with a layer, starting visibility, the moving cards and their curves, and records
 * it in the live list. Update then retires each path once it reports Completed, destroying its
 * GameObject on the following frame. Other code reaches this component through Get(), which
 * delegates to Finder.FindOrThrow.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.match;
using solnerex.core.rendererManagement.configData;
using hydra.match.effects;

public class CardAnimations : MonoBehaviour
{
    //CARD TO CARD AND OTHER1

	readonly List<CardPathsAnimation> anims = new List<CardPathsAnimation>();
	/// <summary>
	/// Completed paths taken out of anims in one Update and destroyed at the start of the next.
	/// </summary>
	List<CardPathsAnimation> toCleanup = new List<CardPathsAnimation>();
	
    //DECK TO HAND
    public AnimationClip Default;
	public AnimationClip PlayerDeckToMulligan;
	public AnimationClip PlayerMulliganToHand;
	public AnimationClip PlayerMulliganToDeck;
	public AnimationClip PlayerDiscardToHand;
	public AnimationClip OpponentDeckToHand;
	public AnimationClip OpponentHandToDeck;
	
	public AnimationClip LaneToPresentCenter;
	public AnimationClip PresentCenterToLane;
	
	public AnimationClip P1_AttackLeftOut;
	public AnimationClip P1_AttackLeftIn;
	public AnimationClip P1_AttackRightIn;
	public AnimationClip P1_AttackRightOut;

	public AnimationClip P1_AttackLeftInAvatar;
    public AnimationClip P1_AttackLeftOutAvatar;
    public AnimationClip P1_AttackRightInAvatar;
    public AnimationClip P1_AttackRightOutAvatar;
    
    public AnimationClip P2_AttackLeftOut;
	public AnimationClip P2_AttackLeftIn;
	public AnimationClip P2_AttackRightIn;
	public AnimationClip P2_AttackRightOut;
	
	public AnimationClip P2_AttackLeftInAvatar;
    public AnimationClip P2_AttackLeftOutAvatar;
    public AnimationClip P2_AttackRightInAvatar;
    public AnimationClip P2_AttackRightOutAvatar;
	
	public AnimationClip StealFromPlayer2;
	public AnimationClip StealFromPlayer1;
	
	/// <summary>
	/// This is used for Cannons from Aloe or Brutor.
	/// </summary>
	public AnimationClip Projectile;
	
	public AnimationClip PlayerAttachment;
	public AnimationClip OpponentAttachment;

	[SerializeField]
	private AnimationClip fastPlayerDrawPresent;
    public AnimationClip FastPlayerDrawPresent { get { return fastPlayerDrawPresent; } }

	[SerializeField]
	private AnimationClip fastOpponentDrawPresent;
    public AnimationClip FastOpponentDrawPresent { get { return fastOpponentDrawPresent; } }

    public AnimationClip PlayEdictCurveInP1;
    public AnimationClip PlayEdictCurveInP2;
    public AnimationClip PlayEdictCurveDrop_P1;
    public AnimationClip PlayEdictCurveDrop_P2;

    /// <summary>
    /// Serialized defaults read by GetDefaultAttackDistance: the player value for a player
    /// defender, the unit value for a unit defender.
    /// </summary>
    [SerializeField]
    private float defaultPlayerAttackDistance = 15.464f;

    [SerializeField]
    private float defaultUnitAttackDistance = 8.852f;

    public float DefaultSupportDistance = 15;

    /// <summary>
    /// Maps the defender type to a distance; with the default inspector values a unit defender
    /// gives 8.852. Any defender type other than Player or Unit gives 0.
    /// </summary>
    public float GetDefaultAttackDistance(CombatEffectData data)
    {
        float val = 0f;
        switch (data.DefenderType)
        {
            case CombatEffectData.DefenderTypes.Player:
                val = defaultPlayerAttackDistance;
                break;
            case CombatEffectData.DefenderTypes.Unit:
                val = defaultUnitAttackDistance;
                break;
        }

        return val;
    }

    public Vector3 AttackUp_Offset = new Vector3(0, 1, 2);

    public Vector3 AttackDown_Offset = new Vector3(0, 1, -2);

    public Vector3 Shield_DamageTextOffset = new Vector3(0, 1.5f, -1.5f);

    /// <summary>
    /// This is the height above the center of the board that edicts come from when played from a player's hand.
    /// </summary>
    public float P1_EdictDropHeight = 6f;

    /// <summary>
    /// This is the height above the center of the board that edicts come from when played from a player's hand.
    /// </summary>
    public float P2_EdictDropHeight = 6f;

    public AnimationClip P1_ReactionToLeftLane;
    public AnimationClip P1_ReactionToRightLane;

    /// <summary>
    /// Moves one entity using only primaryCurve, with the starting visibility sampled from the
    /// layer's current cards. A null entity throws, while identical old and new parents only log a
    /// warning and the path is still built. The parents are not used otherwise.
    /// </summary>
    public CardPathsAnimation GetMoveAnimation(MatchCardLayer layer, EntityComponent entity, EntityComponent oldParent, EntityComponent newParent, AnimationClip primaryCurve)
    {
        if (entity == null) { throw new ArgumentNullException(); }
        if (oldParent == newParent) { Debug.LogWarning("Parents are the same for entity: " + entity.EntityName); }
        var cards = new DataComposition[] { entity };
        var started = SampleUtil.GetCards(layer);
        var obj = new GameObject(primaryCurve.name, typeof(CardPathsAnimation));
        var path = obj.GetComponent<CardPathsAnimation>();
        GameObjectUtil.ParentToAndZero(path.transform, this.transform);
        path.Init(layer, started, cards, new[] { primaryCurve });
        
        anims.Add(path);
        return path;

    }

    /// <summary>
    /// Here the caller supplies the starting visibility, and Default follows primaryCurve, so there
    /// are two curves for one card.
    /// </summary>
    public CardPathsAnimation GetMoveAnimation(MatchCardLayer layer, IDictionary<DataComposition, VisibilityConfiguration> initial, DataComposition primaryCard, AnimationClip primaryCurve)
    {
        var obj = new GameObject(primaryCurve.name, typeof(CardPathsAnimation));
        var path = obj.GetComponent<CardPathsAnimation>();
        GameObjectUtil.ParentToAndZero(path.transform, this.transform);
        path.Init(layer, initial, new[] { primaryCard }, new[] { primaryCurve, this.Default });
        anims.Add(path);
        return path;
        
    }
	
	/// <summary>
	/// Copies except into a list and builds a curve array one longer than it. Only the last slot
	/// holds Default, and the slots for the listed cards stay null: three cards give [null, null,
	/// null, Default].
	/// </summary>
	public CardPathsAnimation GetMoveExcept(MatchCardLayer layer, IDictionary<DataComposition, VisibilityConfiguration> initial, IEnumerable<DataComposition> except)
	{
        var obj = new GameObject("DefaultMoves", typeof(CardPathsAnimation));
        var path = obj.GetComponent<CardPathsAnimation>();
        GameObjectUtil.ParentToAndZero(path.transform, this.transform);
        var lst = new List<DataComposition>(except);
	    var curves = new AnimationClip[lst.Count+1];
        curves[lst.Count] = this.Default;
        path.Init(layer, initial, lst, curves);
        anims.Add(path);
        return path;
	}
    

    /// <summary>
    /// Each key of delays becomes a primary card in the dictionary's enumeration order, and all of
    /// them share primaryCurve, with Default appended. Two keys give [primaryCurve, primaryCurve,
    /// Default]. The same delays dictionary is passed to Init with them.
    /// </summary>
    public CardPathsAnimation GetStaggeredMove(MatchCardLayer layer, IDictionary<DataComposition, VisibilityConfiguration> initial, IDictionary<DataComposition, float> delays, AnimationClip primaryCurve)
    {

        var primaries = delays.Keys.ToList();
        var obj = new GameObject(primaryCurve.name, typeof(CardPathsAnimation));
        var path = obj.GetComponent<CardPathsAnimation>();
        
        //Cool thing that paths does: you can have more curves than cards and the non-zero index curves are populated on end
        GameObjectUtil.ParentToAndZero(path.transform, this.transform);
        var curves = new AnimationClip[delays.Count+1];
        for (int i = 0; i < delays.Count; ++i) { curves[i] = primaryCurve; }
        curves[delays.Count] = this.Default;
        path.Init(layer, initial, primaries, delays, curves);
        anims.Add(path);
        return path;

    }

    /// <summary>
    /// Unpacks each tuple as card, clip and delay, so every card can have its own curve, with
    /// Default in the extra last slot. A card listed twice makes Dictionary.Add throw
    /// ArgumentException.
    /// </summary>
    public CardPathsAnimation GetStaggeredMove(MatchCardLayer layer, IDictionary<DataComposition, VisibilityConfiguration> initial, IList<Tuple<DataComposition, AnimationClip, float>> moves)
    {

        var primaries = new List<DataComposition>();
        var delays = new Dictionary<DataComposition, float>();
        var curves = new AnimationClip[moves.Count + 1];
        var obj = new GameObject("Staggered Move", typeof(CardPathsAnimation));
        var path = obj.GetComponent<CardPathsAnimation>();

        //Cool thing that paths does: you can have more curves than cards and the non-zero index curves are populated on end
        GameObjectUtil.ParentToAndZero(path.transform, this.transform);

        for (int i = 0; i < moves.Count; ++i)
        {
            var move = moves[i];
            var key = move.Item1;
            primaries.Add(key);
            delays.Add(key, move.Item3);
            curves[i] = move.Item2;
        }
        curves[moves.Count] = this.Default;
        path.Init(layer, initial, primaries, delays, curves);
        anims.Add(path);
        return path;
    }

    /// <summary>
    /// Helper for building custom staggers rapidly.
    /// </summary>
    /// <param name="cards"></param>
    /// <param name="stagger">Seconds between cards</param>
    /// <param name="reverse"></param>
    /// <returns></returns>
    public Dictionary<DataComposition, float> GetDelaysByPositionInParent(IEnumerable<EntityComponent> cards, float stagger, bool reverse = false)
    {
        // Orders cards by their index in their own parent's Children (descending when reverse is
        // set) and gives the nth card n * stagger seconds. With stagger 0.2 and indices 4, 1, 7,
        // these get 0.2, 0 and 0.4; reversed, index 7 gets 0. A repeated Composition makes Add
        // throw.
        var sorted = reverse ? cards.OrderByDescending(entity => entity.Parent.Children.IndexOf(entity)) : cards.OrderBy(entity => entity.Parent.Children.IndexOf(entity));
        var result = new Dictionary<DataComposition, float>();
        int i = 0;
        foreach (var entity in sorted)
        {
            result.Add(entity.Composition, i * stagger);
            i++;
        }

        return result;
    }

	// Update is called once per frame
	void Update () {
        // Destroys the paths gathered on the previous frame first, so a completed path's
        // GameObject lives one extra frame after Completed is seen.
        foreach (var path in toCleanup)
        {
            Destroy(path.gameObject);
        }
        toCleanup.Clear();

        // Walks backwards so RemoveAt does not shift an unvisited entry into the current index and
        // skip it.
        for (var i = anims.Count - 1; i >= 0; --i)
        {
            var curve = anims[i];
            if (curve.Completed)
            {
				toCleanup.Add(curve);
				anims.RemoveAt(i);
            }
        }
        
	}
    
    public static CardAnimations Get()
    {
        return Finder.FindOrThrow<CardAnimations>();
    }
}
