/*
 * Holds two store commands. DisplayPromoCardsCommand waits until no dialog is open and then shows
 * the card-updates dialog listing a promo's cards. PurchaseSuccessStinger spawns a stinger object
 * under a root and lasts until that object is destroyed.
 */
using cardinal.data;
using cardinal.src.data;
using cardinal.src.dialogs;
using cardinal.src.ui.commands;
using cardinal.src.store.data;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.data.composition;
using solnerex.core.commands;
using System.Collections;
using System.Collections.Generic;
using cardinal.src.commerce;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;


namespace cardinal.src.store.commands
{
  public class DisplayPromoCardsCommand : Command
  {
    private ArchetypeID awaitingProduct;
    private PromoDefinition promoDefinition;
    private string dialogTitle;
    private string dialogText;

    public DisplayPromoCardsCommand(ArchetypeID awaitingProduct, PromoDefinition promoDefinition, string dialogTitle, string dialogText)
    {
      this.awaitingProduct = awaitingProduct;
      this.promoDefinition = promoDefinition;
      this.dialogTitle = dialogTitle;
      this.dialogText = dialogText;
    }

    protected override IEnumerator execute()
    {
      // If either value is null, the command stops with an exception before any waiting.
      if (awaitingProduct == null || promoDefinition == null)
      {
        throw new NullReferenceException("Attempting to wait for invalid product or promo defintion.");
      }

      DialogLocator dialogLocator = Finder.FindOrThrow<DialogLocator>();
      while (dialogLocator.DialogOpen)
      {
        // Yields on each step until DialogLocator reports no open dialog, so the notice never
        // opens on top of another dialog.
        yield return true;
      }

      if (SceneManager.GetActiveScene().name == "Playmat_Hydra" || SceneManager.GetActiveScene().name == "Playmat_Hydra_Phone")
      {
        // On the two playmat scenes the notice is dropped rather than postponed.
        yield break;
      }

      Archetypes archetypes = Finder.FindOrThrow<Archetypes>();
      IDialog prefab = Finder.FindOrThrow<CommonDialogs>().CardUpdatesNotice;

      List<DataComposition> cards = new List<DataComposition>();
      foreach (string archetypeID in promoDefinition.cardArchetypeIDs)
      {
        ArchetypeComponent card;
        // IDs that are missing from Archetypes, or that map to null, are skipped, so the dialog
        // can list fewer cards than the definition holds.
        if (archetypes.All.TryGetValue(new ArchetypeID(archetypeID), out card) && card != null)
        {
          cards.Add(card.Composition);
        }
      }

      DataComposition data = new DataComposition(new SimpleListComponent<DataComposition>(cards), new CardUpdatesDataComponent(dialogTitle, dialogText));
      ShowDialog dialog = new ShowDialog(prefab, data);
      // The dialog is started but not awaited, so this command finishes while the dialog is still
      // open.
      CommandUtil.Execute(dialog);
    }
  }

  internal class PurchaseSuccessStinger : Command
  {
    private GameObject stinger;
    private Transform root;

    public PurchaseSuccessStinger(GameObject stinger, Transform root)
    {
      this.stinger = stinger;
      this.root = root;
    }

    protected override IEnumerator execute()
    {
      var instance = GameObjectUtil.Instantiate(stinger, root);

      // Unity's overloaded null check becomes true once the instance is destroyed, and that ends
      // the command.
      while(instance != null)
      {
        yield return null;
      }
    }
  }

}
