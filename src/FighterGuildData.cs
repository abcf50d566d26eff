/*
 * Sets up the shared guild progress model for the fighters guild and passes the account guild data
 * straight through to the base constructor.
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

public class FighterGuildData : GuildData
{
  // Lifecycle
  public FighterGuildData(AccountGuildData accountData) : base(Guilds.Fighters, accountData)
  { }
}
