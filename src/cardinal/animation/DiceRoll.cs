/*
 * Gives the Animator a fresh random value from 0 to 1 in the float parameter "Random" every
 * interval seconds. Start is a coroutine, so the loop runs until the GameObject is deactivated or
 * destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace cardinal.animation
{
    [RequireComponent(typeof(Animator))]
    class DiceRoll : MonoBehaviour
    {
        Animator animator;

        public float interval = 0;

        void Awake()
        {
            animator = GetComponent<Animator>();
        }

        IEnumerator Start()
        {
            while (true)
            {
                animator.SetFloat("Random", UnityEngine.Random.value);
                yield return new WaitForSeconds(interval);
            }
        }
    }
}
