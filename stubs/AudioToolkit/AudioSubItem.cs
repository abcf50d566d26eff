// Stand-in for the audio toolkit's AudioSubItem: one clip of an audio item, or a link to another item.
using UnityEngine;

public class AudioSubItem
{
    public AudioSubItemType SubItemType;

    public string ClipReference;

    public AudioClip Clip;

    public string ItemModeAudioID;
}
