/*
 * Drives EventNotifierManager from the UI, using the GameObject's name as the event name and the
 * child InputField's text as the priority. Each public method can be hooked to a button. They
 * register a plain callback that lets dispatch continue or a consuming one that stops it, raise
 * the event, and block with random keys. The keys are released in first-in, first-out order.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;

namespace cardinal.src.common.eventnotifier
{
    class EventNotifierTester : MonoBehaviour
    {
        EventNotifierManager eNM;
        InputField input;
        Queue<int> magicNumbers = new Queue<int>();

        void Start()
        {
            eNM = solnerex.core.Finder.TryFind<EventNotifierManager>();
            if (eNM == null)
            {
                Debug.LogError("Couldn't find EventNotifierManager");
            }

            input = gameObject.GetComponentInChildren<InputField>();
        }

        public void Register()
        {
            Debug.Log("Registering event handler for " + name + " priority " + input.text);
            // int.Parse throws FormatException when the field does not hold a whole number.
            eNM.Register(name, int.Parse(input.text), Callback);
        }

        public void UnRegister()
        {
            // A new delegate made from the same method and instance compares equal to the one
            // registered earlier, so the removal finds it.
            eNM.UnRegister(name, int.Parse(input.text), Callback);
        }

        public void RegisterC()
        {
            eNM.Register(name, int.Parse(input.text), ConsumingCallback);
        }

        public void UnRegisterC()
        {
            eNM.UnRegister(name, int.Parse(input.text), ConsumingCallback);
        }

        public bool Callback()
        {
            Debug.Log("Callback for " + name + " hit!");
            return false;
        }

        public bool ConsumingCallback()
        {
            Debug.Log("ConsumingCallback for " + name + " hit!");
            return true;
        }

        public void RaiseEvent()
        {
            eNM.RaiseEvent(name);
        }

        public void Block()
        {
            // Random.value, which lies in 0 to 1, is mapped to -1 to 1 and then scaled across the
            // int range. For example, 0.75 gives about 0.5 * int.MaxValue, roughly 1073741823. Two
            // equal draws would share one blocker entry.
            int magicNumber = (int)((Random.value * 2.0f - 1.0f) * int.MaxValue); 
            Debug.Log("Blocking " + name + " with magic number " + magicNumber);
            eNM.Block(name, magicNumber);
            magicNumbers.Enqueue(magicNumber);
        }

        public void UnBlock()
        {
            // Does nothing when this tester has no pending blocks.
            if (magicNumbers.Count > 0)
            {
                int magicNumber = magicNumbers.Dequeue();
                Debug.Log("Unblocking " + name + " with magic number " + magicNumber);
                eNM.UnBlock(name, magicNumber);
            }
        }
    }
}
