/*
 * Watches a NamedTimerData model, firing TimerEvent callbacks as the timer's seconds pass their
 * marks and redrawing on every dirty update. modelChanged rebuilds the queue of events that still
 * lie ahead in the direction of the model's rate. dirtyUpdate rebuilds it again when the seconds
 * move against that direction, then fires at most one event per update. Only the head of the queue
 * is checked, so EventSet must be ordered in the direction of travel.
 */
using cardinal.match.data;
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class TimerSubscriber<T> : VersionedSubscriber<T> where T : NamedTimerData
{
  protected abstract TimerEvent[] EventSet { get; }

  protected abstract void UpdateVisuals( float currentSeconds, float maxSeconds );

  //===========================================================================
  // Private Fields
  //===========================================================================
  private Queue<TimerEvent> events = new Queue<TimerEvent>();
  private float cachedTime = 0f;
  private List<TimerEvent> cachedList = new List<TimerEvent>();
  private bool _Running = false;

  //===========================================================================
  // Life Cycle
  //===========================================================================
  protected TimerSubscriber()
  {
  }

  //===========================================================================
  // Protected Interface
  //===========================================================================
  /// <summary>
  /// True if the timer is running and is not paused. Invokes RunningStateChanged if the value has changed.
  /// </summary>
  protected bool Running
  {
    get { return _Running; }
    set
    {
      if ( _Running != value )
      {
        _Running = value;
        RunningStateChanged( _Running );
      }
    }
  }

  //===========================================================================
  // Overriden Protected Interface
  //===========================================================================
  override protected void modelChanged()
  {
    base.modelChanged();

    // This writes the field directly, so a model swap does not call RunningStateChanged.
    _Running = model.Running;
    ReconstructEventQueue( model.CurrentSeconds );
  }

  private void ReconstructEventQueue( float currentSeconds )
  {
    for ( int i = 0; i < EventSet.Length; ++i )
    {
      // Unity's Mathf.Sign returns 1 for zero, so a zero rate is treated as counting up. For
      // example, with marks 10, 20 and 30 and a current time of 15, a positive rate queues 20 and
      // 30, while a negative rate queues only 10.
      switch ( (int)Mathf.Sign( model.Rate ) )
      {
        case 1:
          if ( EventSet[i].seconds > currentSeconds )
          {
            cachedList.Add( EventSet[i] );
          }
          break;
        case -1:
          if ( EventSet[i].seconds < currentSeconds )
          {
            cachedList.Add( EventSet[i] );
          }
          break;
      }
    }
    // The shared list is only a scratch buffer; it is copied into a new queue and then emptied for
    // the next rebuild.
    events = new Queue<TimerEvent>( cachedList );
    cachedList.Clear();
  }

  protected override void dirtyUpdate()
  {
    Running = model.Running && model.Rate != 0;

    if ( model.Exists )
    {
      if ( model.Running )
      {
        int dir = (int)Mathf.Sign( model.Rate );
        // A move against the rate rebuilds the queue. For example, with a rate of +1, cachedTime
        // 12 and current 11, Sign(-1) is -1 and not 1. With a negative rate, a timer that has not
        // moved gives Sign(0) = 1 and also rebuilds.
        if ( Mathf.Sign( model.CurrentSeconds - cachedTime ) != dir )
        {
          ReconstructEventQueue( model.CurrentSeconds );
        }
        if ( events.Count > 0 && model.Rate != 0f )
        {
          switch ( dir )
          {
            case 1:
              // Only one due event fires per update, so several marks passed in one step fire over
              // successive updates.
              if ( model.CurrentSeconds >= events.Peek().seconds )
              {
                TimerEvent curEvent = events.Dequeue();
                curEvent.function.Invoke();
              }
              break;
            case -1:
              if ( model.CurrentSeconds <= events.Peek().seconds )
              {
                TimerEvent curEvent = events.Dequeue();
                curEvent.function.Invoke();
              }
              break;
          }
        }
      }
    }
    // Updated even while the timer is stopped or the model does not exist, so the next direction
    // check compares against the latest reading.
    cachedTime = model.CurrentSeconds;
    UpdateVisuals( model.CurrentSeconds, model.MaxSeconds );
  }

  /// <summary>
  /// Invoked when the running state has changed.
  /// </summary>
  protected virtual void RunningStateChanged( bool running )
  { }

}

public class TimerEvent
{
  public TimerEvent( float seconds, Action routine )
  {
    this.seconds = seconds;
    this.function = routine;
  }

  public float seconds { get; private set; }
  public Action function { get; private set; }
}
