// Stand-in for the audio toolkit's AudioSubItemType: a sub-item plays a clip or another audio item.

public enum AudioSubItemType
{
    Clip,
    ItemMode
}
