/*
 * Wires a fixed array of buttons to choice callbacks by index. InstallChoice makes a button
 * clickable and adds a listener, DisableChoice only makes it unclickable, and Uninstall disables
 * every button and removes all of its listeners.
 */
using UnityEngine;
using solnerex.core.networking;
using UnityEngine.UI;
using solnerex.core.animation;
using solnerex.core;
using System;
using zen.match.data;

namespace zen.src.match.monobehaviours.renderers {
  public class CustomChoiceRenderer : MonoBehaviour {

    [SerializeField]
    private Button[] Choices = null;

    public void DisableChoice (int index){
      Choices[index].interactable = false;
    }

    public void InstallChoice (int index, Action callback){
      Choices[index].interactable = true;
      // Listeners add up, so installing the same index twice without Uninstall runs both callbacks
      // on each click.
      Choices[index].onClick.AddListener(() => callback());
    }

    public void Uninstall (){
      for(var i = 0; i < Choices.Length; i++){
        Choices[i].interactable = false;
        Choices[i].onClick.RemoveAllListeners();
      }
    }
  }
}
