// Stand-in for the audio toolkit's AudioController: finds audio items by ID in its categories and
// keeps the category volumes. It plays nothing.
using System.Collections.Generic;
using UnityEngine;

public class AudioController : SingletonMonoBehaviour<AudioController>
{
    public List<AudioCategory> AudioCategories = new List<AudioCategory>();

    public static AudioObject Play(string audioID)
    {
        return Play(audioID, null);
    }

    /// <summary>
    /// Null, with a warning, when no category holds the audio ID.
    /// </summary>
    public static AudioObject Play(string audioID, Transform parentObj)
    {
        var item = GetAudioItem(audioID);
        if (item == null)
        {
            Debug.LogWarning("Audio item with name '" + audioID + "' does not exist");
            return null;
        }
        var go = new GameObject("AudioObject:" + audioID);
        if (parentObj != null)
            go.transform.SetParent(parentObj, false);
        var obj = go.AddComponent<AudioObject>();
        obj.audioItem = item;
        obj.subItem = item.subItems.Length > 0 ? item.subItems[0] : null;
        // The scene's resolver, beside the controller, loads a clip that is not loaded yet.
        var resolver = Instance.GetComponent<solnerex.core._3rdParty.AudioToolkit.AudioToolkit.IResolver>();
        if (resolver != null && obj.subItem != null && obj.subItem.SubItemType == AudioSubItemType.Clip && obj.subItem.Clip == null)
            resolver.Resolve(obj.subItem);
        obj.Play(0f);
        return obj;
    }

    /// <summary>
    /// Stops every playing object of the audio ID; false when none was playing.
    /// </summary>
    public static bool Stop(string audioID)
    {
        var stopped = false;
        foreach (var obj in FindObjectsOfType<AudioObject>())
        {
            if (obj.audioItem.Name == audioID)
            {
                obj.Stop();
                stopped = true;
            }
        }
        return stopped;
    }

    public static AudioItem GetAudioItem(string audioID)
    {
        foreach (var category in Instance.AudioCategories)
        {
            foreach (var item in category.AudioItems)
            {
                if (item.Name == audioID)
                    return item;
            }
        }
        return null;
    }

    public static bool IsValidAudioID(string audioID)
    {
        return GetAudioItem(audioID) != null;
    }

    /// <summary>
    /// Sets the volume of a category, creating the category when it is not known yet.
    /// </summary>
    public static void SetCategoryVolume(string name, float volume)
    {
        var category = Instance.AudioCategories.Find(c => c.Name == name);
        if (category == null)
        {
            category = new AudioCategory { Name = name };
            Instance.AudioCategories.Add(category);
        }
        category.Volume = volume;
    }

    /// <summary>
    /// Drops the loaded clips of all sub-items; they are resolved again when next played.
    /// </summary>
    public void UnloadAllAudioClips()
    {
        foreach (var category in AudioCategories)
        {
            foreach (var item in category.AudioItems)
            {
                foreach (var subItem in item.subItems)
                {
                    if (subItem.SubItemType == AudioSubItemType.Clip && !string.IsNullOrEmpty(subItem.ClipReference))
                        subItem.Clip = null;
                }
            }
        }
    }
}
