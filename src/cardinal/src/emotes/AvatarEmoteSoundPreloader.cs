/*
 * On each model change, builds one audio ID per Emotes value from the avatar's voice and runs a
 * PreloadAudio command for all of them.
 */
using System.Collections.Generic;
using cardinal.src.audio.commands;
using solnerex.core.commands;
using hydra.enums;

namespace cardinal.src.emotes {
  public class AvatarEmoteSoundPreloader : Subscriber<EmoteData> {
    private PreloadAudio preloadedAudio;

    private List<string> audioStringsToPreload = new List<string>();

    protected override void modelChanged() {
      preloadAudio();
    }

    private void preloadAudio() {
      // When the avatar has no voice, nothing is preloaded.
      if (model.AvatarVoice != null) {
        foreach (var emote in EnumUtil.Values<Emotes>()) {
          // Each ID is the voice, an underscore, then the lowercased emote name; voice V with an
          // emote value named Wave gives V_wave.
          audioStringsToPreload.Add(string.Format("{0}_{1}",model.AvatarVoice, emote.ToString().ToLower()));
        }
        preloadedAudio = new PreloadAudio(audioStringsToPreload.ToArray());
        CommandUtil.Execute(preloadedAudio);
      }
    }
  }
}
