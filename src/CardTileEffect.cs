/*
 * Plays one of three particle bursts on a card tile, times when the rendered item appears, then
 * optionally turns on the looping hint effect and its sound. Each public burst method first calls
 * reset, which stops the running routine, any hint sound and all four particle systems. It then
 * starts runEffect as a new coroutine, so a new burst always replaces the previous one. ShowItem
 * and Hint toggle child objects directly, and the coroutine also sets them partway through the
 * run.
 */
using System.Collections;
using solnerex.core.coroutine;
using UnityEngine;

public class CardTileEffect : MonoBehaviour
{
	[SerializeField] private ParticleSystem hint = null;
	[SerializeField] private ParticleSystem burstFromCard = null;
	[SerializeField] private ParticleSystem burstFromTile = null;
	[SerializeField] private ParticleSystem burst = null;

	[SerializeField] private GameObject renderedItem = null;
	[SerializeField] private float delayToShowFromCard = 1.2f;
	[SerializeField] private float delayToShow = 0.2f;
	[SerializeField] private string soundMorph = "Db_cardtilemorph";
	[SerializeField] private string soundPickup = "Db_tilepickup";
	[SerializeField] private string soundDrop = "Db_tiledrop";

	/// <summary>
	/// Filled in Awake so reset can loop over every system, so each of the four serialized systems
	/// must be assigned.
	/// </summary>
	private ParticleSystem[] effects;
	private SOLNEREXCoroutine routine;
	private AudioObject hintSound;

	private void Awake()
	{
		effects = new ParticleSystem[4];
		effects[0] = hint;
		effects[1] = burstFromCard;
		effects[2] = burstFromTile;
		effects[3] = burst;
	}

	public bool Hint
	{
		get { return hint.gameObject.activeSelf; }
		set { hint.gameObject.SetActive(value); }
	}

	public void Burst(bool hintAfterBurst, bool playBurstSound, bool useAltSound)
	{
		reset();
		routine = new SOLNEREXCoroutine(this, runEffect(burst, hintAfterBurst, playBurstSound, useAltSound));
	}

	public void BurstFromCard(bool playBurstSound)
	{
		reset();
		routine = new SOLNEREXCoroutine(this, runEffect(burstFromCard, true, playBurstSound, false));
	}

	public void BurstFromTile(bool playBurstSound)
	{
		reset();
		routine = new SOLNEREXCoroutine(this, runEffect(burstFromTile, true, playBurstSound, false));
	}

	private void reset()
	{
		if (routine != null)
		{
			routine.Stop();
		}

		if (hintSound != null && hintSound.IsPlaying())
		{
			hintSound.Stop();
		}
		hintSound = null;

		for (int i = 0; i < effects.Length; ++i)
		{
			effects[i].gameObject.SetActive(false);
			effects[i].Stop();
			effects[i].Clear();
		}
	}

	private IEnumerator runEffect(ParticleSystem playParticles, bool hint, bool playBurstSound, bool useAltSound)
	{
		// The card burst waits delayToShowFromCard (default 1.2 s) before showing the item, and
		// the other bursts wait delayToShow (default 0.2 s).
		float hideDelay = (playParticles == burstFromCard) ? delayToShowFromCard : delayToShow;
		// Only the plain burst shows the item at once; card and tile bursts hide it until the
		// delay passes.
		ShowItem = (playParticles == burst);

		if (playBurstSound)
		{
			string sound = (playParticles == burstFromCard) ? soundMorph : soundPickup;
			if (useAltSound) { sound = soundDrop; }
			AudioController.Play(sound);
		}

		playParticles.gameObject.SetActive(true);
		playParticles.Stop();
		playParticles.Clear();
		playParticles.Play();

		yield return new WaitForSeconds(hideDelay);
		ShowItem = true;

		Hint = hint;
		if (hint)
		{
			hintSound = AudioController.Play("Db_tileholdloop");
		}

		// Waits out the rest of the particle duration plus 0.2 s, so the system turns off at
		// duration + 0.2 after the start. With duration 1.0 and hideDelay 0.2 this waits 1.0 s,
		// for 1.2 s in total.
		yield return new WaitForSeconds(playParticles.duration - hideDelay + 0.2f);
		playParticles.gameObject.SetActive(false);
	}

	private void OnDisable()
	{
		if (hintSound != null && hintSound.IsPlaying())
		{
			hintSound.Stop();
			hintSound = null;
		}
	}

	private bool _show = false;
	public bool ShowItem
	{
		get { return _show; }
		set
		{
			_show = value;
			renderedItem.SetActive(_show);
		}
	}
}
