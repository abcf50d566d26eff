/*
 * Base model for per-guild progress. It records which guild an instance stands for and holds rank,
 * current and maximum progress points in versioned properties, each given the model's markDirty
 * callback. Subclasses only choose the guild, and the setters are private, so only this class can
 * write the values.
 */
using cardinal.layout;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.async;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using solnerex.core.ui;
using hydra.collection;
using hydra.dailyGoals;
using hydra.enums;
using UnityEngine;
using UnityEngine.UI;

public abstract class GuildData : VersionedModel, IGuildStatus
{
  // Fields

  private readonly Guilds guild;
  private readonly VersionedProperty<int> _Rank;
  private readonly VersionedProperty<int> _CurrentProgressPoints;
  private readonly VersionedProperty<int> _MaxProgressPoints;

  // Lifecycle

  protected GuildData(Guilds guild, AccountGuildData accountData)
  {
    this.guild = guild;
    _Rank = new VersionedProperty<int>(markDirty);
    _CurrentProgressPoints = new VersionedProperty<int>(markDirty);
    _MaxProgressPoints = new VersionedProperty<int>(markDirty);
  }

  public Guilds Guild { get { return guild; } }
  /// <summary>
  /// Through IGuildStatus the guild is exposed as its enum name, so Guilds.Mages reads as "Mages".
  /// </summary>
  string IGuildStatus.Guild { get { return guild.ToString(); } }

  public int Rank
  {
    get { return _Rank.Value; }
    private set { _Rank.Value = value; }
  }

  public int CurrentProgressPoints
  {
    get { return _CurrentProgressPoints.Value; }
    private set { _CurrentProgressPoints.Value = value; }
  }

  public int MaxProgressPoints
  {
    get { return _MaxProgressPoints.Value; }
    private set { _MaxProgressPoints.Value = value; }
  }
  float progressPercent = 0;
  public float ProgressPercent { get { return progressPercent; } }
}
