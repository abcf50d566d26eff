/*
 * Thin wrappers over Unity PlayerPrefs. Each TryGet reports whether the key exists and yields a
 * type default when it does not. Each setter or delete writes and then calls PlayerPrefs.Save at
 * once. Booleans are kept as integers.
 */
using System;
using UnityEngine;

namespace solnerex.core.settings.playerPrefs
{
    /// A set of storage mechanisms built around `PlayerPrefs` with the goal of doing boolean storage 
    /// more optimally.
    /// 
    /// - straight forward passthrough to PlayerPrefs
    /// - sets bools to integers
    /// - lots of wrapper functions
    /// 
    public static class PrefStorage
    {
        public static bool TryGetBool(string key, out bool value)
        {
            int newValue;
            if (TryGetInt(key, out newValue))
            {
                // Any nonzero stored int reads as true, so 1 and -5 both give true and 0 gives
                // false.
                value = Convert.ToBoolean(newValue);
                return true;
            }
            // A missing key yields false and returns false, so callers can tell an absent key from
            // a stored false.
            value = false;
            return false;
        }

        public static bool TryGetFloat(string key, out float value)
        {
            if (PlayerPrefs.HasKey(key))
            {
                value = PlayerPrefs.GetFloat(key);
                return true;
            }
            value = 0.0f;
            return false;
        }

        public static bool TryGetInt(string key, out int value)
        {
            if (PlayerPrefs.HasKey(key))
            {
                value = PlayerPrefs.GetInt(key);
                return true;
            }
            value = 0;
            return false;
        }

        public static bool TryGetString(string key, out string value)
        {
            if (PlayerPrefs.HasKey(key))
            {
                value = PlayerPrefs.GetString(key);
                return true;
            }
            // A missing key yields null, unlike the numeric getters, which yield zero.
            value = null;
            return false;
        } 

        public static void SetBool(string key, bool value)
        {
            // Stored as 1 or 0 through SetInt, which already saves; the Save after it flushes a
            // second time.
            SetInt(key, Convert.ToInt32(value));
            PlayerPrefs.Save();
        }
        
        public static void SetFloat(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
            PlayerPrefs.Save();
        }
        
        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();
        }
        
        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
            PlayerPrefs.Save();
        }

        public static void DeleteKey(string key)
        {
            // Removing the key makes the TryGet methods return false for it from then on.
            PlayerPrefs.DeleteKey(key);
            PlayerPrefs.Save();
        }
    }
}
