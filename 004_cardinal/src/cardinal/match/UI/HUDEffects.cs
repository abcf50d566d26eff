using UnityEngine;

namespace cardinal.match.UI {
  public class HUDEffects : MonoBehaviour {

    [SerializeField]
    ParticleSystem player1DeathEffect = null;
    [SerializeField]
    ParticleSystem player2DeathEffect = null;

    [SerializeField]
    ParticleSystem player1DrawEffect = null;
    [SerializeField]
    ParticleSystem player2DrawEffect = null;

    [SerializeField]
    ParticleSystem player1DrawSurgeEffect = null;
    [SerializeField]
    ParticleSystem player2DrawSurgeEffect = null;

    /// <summary>
    /// All six effects are stopped on wake so none plays until PlayDeath or PlayDraw asks for it;
    /// every field must be assigned or this throws.
    /// </summary>
    void Awake() {
      player1DeathEffect.Stop();
      player2DeathEffect.Stop();

      player1DrawEffect.Stop();
      player1DrawSurgeEffect.Stop();

      player2DrawEffect.Stop();
      player2DrawSurgeEffect.Stop();
    }

    /// <summary>
    /// Plays the death effect on player 1's side when true, otherwise on player 2's side.
    /// </summary>
    public void PlayDeath(bool player1) {
      var effect = player1 ? player1DeathEffect : player2DeathEffect;
      effect.Play();
    }

    /// <summary>
    /// Picks among four effects: side by player1, then surge or plain draw.
    /// </summary>
    public void PlayDraw(bool player1, bool isSurge) {
      var effect = player1 ? ( isSurge? player1DrawSurgeEffect : player1DrawEffect) : (isSurge? player2DrawSurgeEffect : player2DrawEffect);
      effect.Play();
    }
  }
}
