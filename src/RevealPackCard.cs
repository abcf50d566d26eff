/*
 * Drives one card in a pack-opening view. It shows a card back until the reveal starts, which
 * happens on a primary click (press and release both on this transform), on a RevealCard call, or
 * when assigned data is already revealed. The Card setter pushes the data to a reveal provider and
 * to a lazily created face instance. handleClicked sets the animator flag and starts runReveal,
 * which picks burst particles, delay and sound by rarity, waits, swaps the back for the face and
 * marks the data revealed. revealRun lets each assigned card reveal only once.
 */
using solnerex.core.data.composition;
using solnerex.core.events;
using solnerex.core.input.click;
using solnerex.core.ui.moz;
using cardinal.src.ui;
using hydra.commerce.data;
using hydra.enums;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Animator), typeof(Collider))]
public class RevealPackCard : MonoBehaviour {
    [SerializeField]
    private GameObject unrevealedTransform;

    [SerializeField]
    private TriggeredInstantiator cardAnchor;

    [SerializeField]
    private MozSourceMarkup mozMarkup;

    /// <summary>
    /// setRevealBurst sets this on each reveal to one of the four rarity bursts.
    /// </summary>
    private ParticleSystem revealBurst;

    [SerializeField]
    private ParticleSystem revealBurstCommon;

    [SerializeField]
    private ParticleSystem revealBurstBlue;

    [SerializeField]
    private ParticleSystem revealBurstPurple;

    [SerializeField]
    private ParticleSystem revealBurstOrange;

    [SerializeField]
    private float burstDelay = .5f;

    [SerializeField]
    private float burstDelayBlue = .5f;

    [SerializeField]
    private float burstDelayPurple = .5f;

    [SerializeField]
    private float burstDelayOrange = .5f;

    [SerializeField]
    private string commonBurstSound;

    [SerializeField]
    private string uncommonBurstSound;

    [SerializeField]
    private string rareBurstSound;

    [SerializeField]
    private string epicBurstSound;

    [SerializeField]
    private MouseOver mouseOverController;

    [SerializeField]
    private SubscriptionProvider revealProvider;

    private RevealedComponent revealData;

    /// <summary>
    /// Guards handleClicked so a card reveals at most once. It is reset whenever Card is assigned.
    /// </summary>
    private bool revealRun;

    private SubscriptionProvider cardInstance;

    private Coroutine revealRoutine;

    private Collider rootCollider;
    private Collider cardCollider;

    private Animator animator;

    private void Awake() {
        rootCollider = GetComponent<Collider>();
        animator = GetComponent<Animator>();
        transform.AddListener<UpEvent>(handleUp);
        revealRun = false;
        // The markup stays disabled until runReveal finishes.
        if (mozMarkup != null) {
            mozMarkup.enabled = false;
        } else {
            Debug.LogWarning("No MozSourceMarkup provided for " + this);
        }
    }

    private void OnDestroy() {
        transform.RemoveListener<UpEvent>(handleUp);
    }

    private void OnEnable() {
        setInteractability(true);
    }

    private void setInteractability(bool isOn) {
        mouseOverController.enabled = isOn;
        if (rootCollider != null)
            rootCollider.enabled = isOn;
        if (cardCollider != null)
            cardCollider.enabled = isOn;
    }

    /// <summary>
    /// Selects the card's slot through the CardNumber animator integer and re-enables input.
    /// </summary>
    public int Index {
        set {
            animator.SetInteger("CardNumber", value);
            setInteractability(true);
        }
    }

    private DataComposition card;
    public DataComposition Card {
        get { return card; }
        set {
            // Null is ignored, and the current card is kept.
            if (value == null)
                return;

            // This reset happens even when the same card is assigned again. The state below is
            // rebuilt only for a different card.
            revealRun = false;
            if (mozMarkup != null) {
                mozMarkup.enabled = false;
            }

            var toSet = value;
            if (this.card != toSet) {
                this.card = toSet;

                revealProvider.Data = toSet;
                revealData = toSet.GetOne<RevealedComponent>();
                // Data already marked revealed starts the reveal at once. handleClicked does
                // nothing while this object is inactive in the hierarchy.
                if (revealData.Revealed) {
                    handleClicked();
                }

                // cardInstance and cardCollider are requested from the anchor only while
                // cardInstance is null, so later cards reuse them.
                if (cardInstance == null) {
                    cardInstance = cardAnchor.Instantiate<SubscriptionProvider>();
                    cardCollider = cardAnchor.Instantiate<Collider>();
                }
                cardInstance.Data = toSet;
                // The face stays hidden, and the back shown, until runReveal swaps them after the
                // burst delay.
                cardAnchor.gameObject.SetActive(false);
                unrevealedTransform.SetActive(true);
            }
        }
    }

    public void Clearing() {
        setInteractability(false);
    }

    private void handleUp(UpEvent evt) {
        if (evt.IsPrimaryPress()) {
            // A click counts only when the primary press went down and came up on this transform.
            if (evt.Press.Up.Value.Contains(transform)) {
                if (evt.Press.Down.Contains(transform)) {
                    handleClicked();
                }
            }
        }
    }

    public void RevealCard() {
        handleClicked();
    }

    private void handleClicked() {
        if (gameObject.activeInHierarchy && !revealRun) {
            revealRun = true;

            // Any earlier routine is stopped before a new one starts, so only one reveal runs at a
            // time.
            if (revealRoutine != null)
                StopCoroutine(revealRoutine);
            animator.SetBool("IsRevealed", true);

            revealRoutine = StartCoroutine(runReveal());
        }
    }

    private Rarities? getRarity() {
        // A null Rarity selects the common burst, delay and sound in the methods below.
        return revealData.Composition.GetOne<HydraRarityData>().Rarity;
    }

    private IEnumerator runReveal() {
        var rarity = getRarity();
        setRevealBurst(rarity);
        revealBurst.Play();
        playBurstSound(rarity);

        yield return new WaitForSeconds(getBurstDelay(rarity));
        cardAnchor.gameObject.SetActive(true);
        unrevealedTransform.SetActive(false);
        // Revealed only bumps RevealedComponent's version if it was false.
        revealData.Revealed = true;

        if (mozMarkup != null) {
            mozMarkup.enabled = true;
        }
    }

    private void setRevealBurst(Rarities? rarity) {
        if (rarity != null) {
            // Uncommon, Rare and Epic map to the blue, purple and orange bursts. Any other value,
            // including null, falls through to the common burst.
            switch (rarity) {
                case Rarities.Uncommon:
                    revealBurst = revealBurstBlue;
                    return;
                case Rarities.Rare:
                    revealBurst = revealBurstPurple;
                    return;
                case Rarities.Epic:
                    revealBurst = revealBurstOrange;
                    return;
            }
        }
        revealBurst = revealBurstCommon;
    }

    private float getBurstDelay(Rarities? rarity) {
        // Uses the same mapping as the burst. For example, an Epic card waits burstDelayOrange,
        // while a Common or null one waits burstDelay.
        float burstDelay = 0f;
        if (rarity != null) {
            switch (rarity) {
                case Rarities.Uncommon:
                    burstDelay = burstDelayBlue;
                    break;
                case Rarities.Rare:
                    burstDelay = burstDelayPurple;
                    break;
                case Rarities.Epic:
                    burstDelay = burstDelayOrange;
                    break;
                default:
                    burstDelay = this.burstDelay;
                    break;
            }
        } else
            burstDelay = this.burstDelay;
        return burstDelay;
    }

    private void playBurstSound(Rarities? rarity) {
        // Common, unmatched and null rarities all play commonBurstSound.
        string burstSound;
        if (rarity != null) {
            switch (rarity) {
                case Rarities.Uncommon:
                    burstSound = uncommonBurstSound;
                    break;
                case Rarities.Rare:
                    burstSound = rareBurstSound;
                    break;
                case Rarities.Epic:
                    burstSound = epicBurstSound;
                    break;
                default:
                    burstSound = commonBurstSound;
                    break;
            }
        } else
            burstSound = commonBurstSound;

        AudioController.Play(burstSound);
    }
}
