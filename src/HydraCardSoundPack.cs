/*
 * Holds a card's sound-effect names, read from its SFX attribute, and plays them on a card entity
 * through coroutines. Each Play method first waits for the card's sounds to preload. It then plays
 * the named sound, falling back to a generic attack or hit sound when none is set, or to a
 * caller-supplied default for the summon sound. The preload request is rebuilt whenever Version
 * changes, so the preload check follows the current names. Summon and attack playback share state:
 * an attack sound is skipped while the last summon sound is still playing.
 */
using System.Collections;
using cardinal.src.audio.commands;
using hydra.attributes;
using cardinal.src.audio;
using cardinal.cards.data;
using solnerex.core.attributes;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.match;
using hydra.match;
using solnerex.core;
using UnityEngine;

/// <summary>
/// Stores the sound names to play for attacking, get hit, death, 
/// and come into play events for this card.
/// </summary>
public class HydraCardSoundPack : VersionedDataComponent
{
    /// <summary>
    /// Source of the four sound names. When it has no value, every name getter below returns an
    /// empty string.
    /// </summary>
    private readonly ReadOnlyAttribute<CardSFX> attribute;
    private Playmat3DSound attackSoundEffect;
    private Playmat3DSound summonSoundEffect;
    private DelayCardSounds _delays;
    private PreloadAudio preload;
    private ulong cachedPreload;
    private string genericAttackSound = "Card/genericattack";
    private string genericHitSound = "Card_hit_impact";

    private DelayCardSounds delays {
        get {
            if ( _delays == null ) {
                _delays = Finder.FindOrThrow<DelayCardSounds>();
            }

            return _delays;
        }
    }

    /// <summary>
    /// An empty name is what sends the attack and hit paths to their generic sounds.
    /// </summary>
    private string deathSound {
        get {
            return attribute.Value != null ? attribute.Value.OnDeath : string.Empty;
        }
    }

    private string attackSound {
        get {
            return attribute.Value != null ? attribute.Value.OnAttack : string.Empty;
        }
    }

    private string comeIntoPlaySound {
        get {
            return attribute.Value != null ? attribute.Value.ComeIntoPlay : string.Empty;
        }
    }

    private string hitSound {
        get {
            return attribute.Value != null ? attribute.Value.OnHit : string.Empty;
        }
    }
    
    /// <summary>
    /// Refreshes the preload request before checking it, so a change to the names is picked up
    /// here.
    /// </summary>
    public bool IsPreloaded {
        get {
            updatePreload();
            return preload.Completed;
        }
    }

	public HydraCardSoundPack(ReadOnlyAttribute<CardSFX> attribute)
	{
		this.attribute = attribute;
	}

    public HydraCardSoundPack(ReadOnlyAttributes attributes)
    {
        attribute = attributes.GetAttribute<CardSFX>(HydraAttributes.HydraSFX);
    }

    public IEnumerator PlayAttackSound(Playmat3DSoundPlayer soundPlayer, EntityComponent cardToPlaySoundOn)
    {
        if(!IsPreloaded) {
            yield return Preload();
        }

        // An attack sound plays only if no summon sound was started or the last one is done.
        // Otherwise it is dropped, not queued.
        if(summonSoundEffect == null || summonSoundEffect.IsDone) {
            // Only an exactly empty name switches to the generic sound, which is preloaded step by
            // step before it plays.
            if(attackSound == string.Empty) {
                PreloadAudio preloadGenericAttack = new PreloadAudio(genericAttackSound);
                foreach(var step in preloadGenericAttack) {
                    yield return step;
                }
                soundPlayer.PlayOnEntity(genericAttackSound, cardToPlaySoundOn, true);
            }else {
                soundPlayer.PlayOnEntity(attackSound, cardToPlaySoundOn, true);
            }
        }
    }

    private void interruptAttackSound()
    {
        if(attackSoundEffect != null) {
            attackSoundEffect.Stop();
            attackSoundEffect = null;
        }
    }

    public IEnumerator PlaySummonSound(Playmat3DSoundPlayer soundPlayer, EntityComponent cardToPlaySoundOn, string defaultSound)
    {
        if(!IsPreloaded) {
            yield return Preload();
        }

        // A null or empty summon name falls back to defaultSound.
        string sound = !string.IsNullOrEmpty(comeIntoPlaySound) ? comeIntoPlaySound : defaultSound;
        // Stored so PlayAttackSound can tell whether this summon sound is still playing.
        summonSoundEffect =  soundPlayer.PlayOnEntity(sound, cardToPlaySoundOn, true);
    }

    public IEnumerator PlayDeathSound(Playmat3DSoundPlayer soundPlayer, EntityComponent cardToPlaySoundOn)
    {
        if(!IsPreloaded) {
            yield return Preload();
        }

        interruptAttackSound();
        soundPlayer.PlayOnEntity(deathSound, cardToPlaySoundOn, false);
    }

    public IEnumerator PlayHitSound(Playmat3DSoundPlayer soundPlayer, EntityComponent cardToPlaySoundOn)
    {
        if(!IsPreloaded) {
            yield return Preload();
        }

        if(hitSound == string.Empty) {
            PreloadAudio preloadGenericHit = new PreloadAudio(genericHitSound);
            foreach(var step in preloadGenericHit) {
                yield return step;
            }
            soundPlayer.PlayOnEntity(genericHitSound, cardToPlaySoundOn, true);
        }else {
            soundPlayer.PlayOnEntity(hitSound, cardToPlaySoundOn, true);
        }
    }

    /// <summary>
    /// Runs waitForPreload as a command and returns the coroutine, so callers can yield on it.
    /// </summary>
    public Coroutine Preload()
    {
        return CommandUtil.Execute(waitForPreload());
    }

    /// <summary>
    /// Does nothing when the id is not among the known entities.
    /// </summary>
    public static void Preload(EntityID id)
    {
        EntityComponent e;
        if(HydraEntities.Find().All.TryGetValue(id, out e)) {
            Preload(e);
        }
    }

    /// <summary>
    /// Cards that have no sound pack are ignored.
    /// </summary>
    public static void Preload(IDataComposition card)
    {
        HydraCardSoundPack soundPack;
        if(card.TryGetOne(out soundPack)) {
            soundPack.Preload();
        }
    }

    /// <summary>
    /// Each pass stops if the sounds are preloaded. If the current request has not started, it
    /// starts it and checks again without yielding; otherwise it waits a frame.
    /// </summary>
    private IEnumerator waitForPreload()
    {
        var done = false;
        while (!done)
        {
            if (IsPreloaded)
            {
                done = true;
            }
            else if(!preload.Started)
            {
                CommandUtil.Execute(preload);
            }
            else
            {
                yield return null;
            }
        }
    }

    private void updatePreload()
    {
        // Any change in Version builds a fresh PreloadAudio for the current four names.
        if(cachedPreload != Version) {
            cachedPreload = Version;
            preload = new PreloadAudio(deathSound, attackSound, hitSound, comeIntoPlaySound);
        }
    }

    public override ulong Version
    {
        get
        {
            // Adding the attribute version lets version-based caches, such as updatePreload, see
            // changes to the sound names.
            var result = base.Version;
            result += attribute.Version;
            return result;
        }
    }
}
