/*
 * Owns the HUD particle effects for both players: death, draw and surge draw. Awake stops every
 * effect so none is playing at start, and the play methods pick one effect by player and kind.
 * PlayPlayerEffect builds a serial sequence of an ability's cast and resolve match effects for one
 * player. Find returns the instance or throws.
 */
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

    void Awake() {
      player1DeathEffect.Stop();
      player2DeathEffect.Stop();

      player1DrawEffect.Stop();
      player1DrawSurgeEffect.Stop();

      player2DrawEffect.Stop();
      player2DrawSurgeEffect.Stop();
    }

    public void PlayDeath(bool player1) {
      var effect = player1 ? player1DeathEffect : player2DeathEffect;
      effect.Play();
    }

    public void PlayDraw(bool player1, bool isSurge) {
      // For example, player1 false and isSurge true picks player2DrawSurgeEffect.
      var effect = player1 ? ( isSurge? player1DrawSurgeEffect : player1DrawEffect) : (isSurge? player2DrawSurgeEffect : player2DrawEffect);
      effect.Play();
    }

    /// <summary>
    /// Plays the ability's cast and then its resolve effect on that player's side. Null when the
    /// ability names no effect that has a config.
    /// </summary>
    public System.Collections.IEnumerator PlayPlayerEffect(cardinal.attributes.AbilityEffects ability, bool player1) {
      var match = HydraMatchData.Find();
      var player = (player1 ? match.Entities.Player1 : match.Entities.Player2).Player;
      var effects = new System.Collections.Generic.List<System.Collections.IEnumerator>();
      // Cast is listed first, so the sequence plays cast, then resolve. Empty names and names
      // without a config are skipped, so a single valid name gives a one-step sequence.
      foreach (var name in new[] { ability.CastEffect, ability.ResolveEffect }) {
        var config = string.IsNullOrEmpty(name) ? null : MatchEffects.GetConfig(name);
        if (config != null) {
          effects.Add(new cardinal.src.match.effects.PlayMatchEffect(config, player));
        }
      }
      return effects.Count == 0 ? null : new solnerex.core.commands.ExecuteSerial(effects);
    }

    public static HUDEffects Find() {
      return solnerex.core.Finder.FindOrThrow<HUDEffects>();
    }
  }
}
