/*
 * Tracks one positional sound tied to a data entity. The constructor stores the audio id, entity
 * and parent transform, and Play starts the sound once through AudioUtil under that parent. IsDone
 * becomes true once the sound has started and the audio object reference is null. InCleanup,
 * NeverPositioned and FollowEntity are public flags that callers read and set to decide
 * repositioning and removal.
 */
using UnityEngine;
using solnerex.core.data.composition;

public class Playmat3DSound
{
    public readonly DataComposition Entity;
    public readonly Transform Parent;
    public bool InCleanup;

    public bool IsStarted { get; private set; }
    /// <summary>
    /// If AudioUtil.Play returns null, IsDone is already true right after Play.
    /// </summary>
    public bool IsDone => IsStarted && audioObject == null;
    public bool NeverPositioned = true;
    public bool FollowEntity = true;

    private AudioObject audioObject;
    private readonly string audioID = string.Empty;

    public Playmat3DSound(string audioID, DataComposition entity, Transform parent, bool followEntity)
    {
        this.audioID = audioID;
        Entity = entity;
        Parent = parent;
        FollowEntity = followEntity;
    }

    public void Play()
    {
        IsStarted = true;
        audioObject = cardinal.src.audio.AudioUtil.Play(audioID, Parent);
        if (audioObject != null)
        {
            audioObject.Play(0);
        }
    }

    public void Stop()
    {
        if (audioObject != null && audioObject.IsPlaying())
        {
            audioObject.Stop();
        }
    }
}
