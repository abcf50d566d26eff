/*
 * Moves flower areas, looked up by petal count, between the garden's own transform and free anchor
 * points, and toggles the FlowerUp bool on all their animators. A flower parented directly to the
 * garden is idle, while one on an anchor is in play. occupiedAnchors tracks which anchors are
 * taken.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using solnerex.core;
using solnerex.core.rendererManagement;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement.configData;
using solnerex.core.util;
using solnerex.core.ids;
using solnerex.core.match;
using solnerex.core.render;
using solnerex.core.commands;
using solnerex.core.match.selection;
using solnerex.core.selection;
using zen.enums;
using zen.src.zen.match.pile;
using UnityEngine;

namespace zen.src.zen.match.renderer {
	public class GardenRenderer : MonoBehaviour {
        [SerializeField]
        private Transform[] anchorPoints = null;

        private List<Transform> occupiedAnchors = new List<Transform>();
        
        public void StartFlower(int numberOfPetals) {
            FlowerArea flower = FlowerArea.GetInstance(numberOfPetals);
            
            // Acts only if the flower sits directly under the garden, so starting a flower that is
            // already on an anchor does nothing.
            if (flower.transform.parent == transform) {
                // Takes the first free anchor in array order; First throws when every anchor is
                // occupied.
                Transform anchorPoint = anchorPoints.First(a=>!occupiedAnchors.Contains(a));
                occupiedAnchors.Add(anchorPoint);
                flower.transform.ParentToAndZero(anchorPoint);
                foreach (var child in flower.GetComponentsInChildren<Animator>())
                    child.SetBoolQuietly("FlowerUp", true);

                CenterCamera();
            }
        }
        
        public void FinishFlower(int numberOfPetals) {
            FlowerArea flower = FlowerArea.GetInstance(numberOfPetals);
            
            // Removing a parent that is not an anchor leaves the list unchanged.
            occupiedAnchors.Remove(flower.transform.parent);
            flower.transform.parent = transform;
            foreach (var child in flower.GetComponentsInChildren<Animator>())
                child.SetBoolQuietly("FlowerUp", false);

            flower.ClearOverrides();
            CenterCamera();
        }
        
        public void PickFlower(int numberOfPetals) {
            FlowerArea flower = FlowerArea.GetInstance(numberOfPetals);
            flower.GetComponent<Animator>().SetTrigger("Payout");

            // Defers the reset by 0.1 seconds so that it follows the Payout trigger.
            CommandUtil.Execute(new Wait(0.1f).Then(()=>FinishFlower(numberOfPetals)));
        }

        public void CleanUpFlowers() {
            // Covers flowers with 3 to 7 petals. An empty one is finished even if it was never on
            // an anchor.
            for (int i = 3; i <= 7; i++) {
                if (!FlowerArea.GetInstance(i).HasChildren()) {
                    FinishFlower(i);
                }
            }
        }

        public void CenterCamera() {
        }
    }
}
