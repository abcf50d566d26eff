/*
 * Hides a mesh renderer while the scene's ZenHinter has hints disabled, and shows it otherwise.
 * The hinter's flag is read again every frame.
 */
using UnityEngine;
using solnerex.core;

namespace zen.match{
  public class DisableHint : MonoBehaviour{

    private ZenHinter hinter;

    [SerializeField]
    private MeshRenderer target = null;

    private void Start (){
      this.hinter = Finder.FindOrThrow<ZenHinter>();
    }

    private void Update (){
      this.target.enabled = !this.hinter.disableHints;
    }
  }
}
