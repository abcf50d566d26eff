/*
 * Gold balance model that hands the wallet and the gold currency key to the currency base class
 * and adds no behaviour of its own.
 */
using solnerex.core.commands;
using solnerex.core.data.async;
using cardinal.layout;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using solnerex.core.ui;
using UnityEngine.UI;
using solnerex.core;
using hydra.dailyGoals;
using hydra.enums;
using solnerex.core.commerce;
using hydra.attributes;
using hydra.collection;

public class GoldData : CurrencyData
{
  public GoldData(WalletComponent wallet) : base(wallet, HydraAttributes.GoldCurrency.Key)
  {
  }
}
