/*
 * Shows a lane icon only while the subscribed card text has a locale key that is not the
 * field-lane key. Once the match data is initialized and the entity is known, it registers itself
 * as the lane 1 or lane 2 icon. PlayEffect plays the particles and the sound on request.
 */
using System.Collections;

using UnityEngine;

using cardinal.match.data;
using solnerex.core.match;

using solnerex.core;
using solnerex.core.data.providers;

public class LanePieceIcon : VersionedSubscriber<CardGameText>
{
    private const string FIELD_LANE = "$$$com.sylevia.hydra.rules.entities.LaneEntity.FieldLane.text$$$";
    
    [SerializeField]
    private GameObject icon;
    
    [SerializeField]
    private ParticleSystem effectParticles;
    
    [SerializeField]
    private string effectSound;
    
    private EntityComponent entity;
    
    public EntityComponent Entity
    {
        get { return entity; }
    }
    
    protected override void start()
    {
        base.start();
        StartCoroutine(register());
        // Hidden until the first dirtyUpdate decides whether to show it.
        icon.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Waits for the match data to be initialized and then for modelChanged to supply an entity. An
    /// entity that is neither playmat gem is never registered.
    /// </summary>
    private IEnumerator register()
    {
        HydraMatchData match = DataProvider.Get<HydraMatchData>();
        while(!match.Initialized)
        {
            yield return null;
        }
        while(Entity == null)
        {
            yield return null;
        }
        if(match.Entities.PlaymatGem1 == Entity)
        {
            match.Lane1Icon = this;
        }
        else if(match.Entities.PlaymatGem2 == Entity)
        {
            match.Lane2Icon = this;
        }
    }
    
    protected override void modelChanged()
    {
        base.modelChanged();
        // If the composition has no EntityComponent, entity stays null and register keeps waiting.
        data.TryGetOne<EntityComponent>(out this.entity);
    }

    protected override void dirtyUpdate()
    {
        bool show = true;
        // Empty and null keys count as "no text" and hide the icon, as the field-lane key does.
        if(string.IsNullOrEmpty(model.LocaleKey) || model.LocaleKey == FIELD_LANE)
        {
            show = false;
        }

        icon.gameObject.SetActive(show);
    }
    
    public void PlayEffect()
    {
        effectParticles.Play();
        AudioController.Play(effectSound);
    }
}
