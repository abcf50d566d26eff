/*
 * Buys one card type as a command. It asks the player to confirm the price in a yes/no dialog,
 * then runs a purchase transaction behind a spinner. On success it records the card in the
 * commerce provider's Extras, the set the forge pane uses to offer melting; otherwise it shows the
 * transaction's error.
 */
using System;
using System.Collections;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.commands;
using solnerex.core.commerce.commands;
using solnerex.core.data.composition;
using cardinal.src.ui.commands;
using hydra.commerce;

namespace game.commerce.commands
{

  public class ForgeOne : Command
  {

    private readonly ArchetypeID card;

    public ForgeOne(ArchetypeID card)
    {

      // A null id is rejected up front because execute looks it up in the archetype registry.
      if (card == null)
      {

        throw new ArgumentNullException();

      }

      this.card = card;

    }

    protected override IEnumerator execute()
    {

      CommandExecutor exec = Finder.FindOrThrow<CommandExecutor>();

      PurchaseArchetypesTransaction transaction = new PurchaseArchetypesTransaction();

      Archetypes archetypes = Finder.FindOrThrow<Archetypes>();

      ArchetypeComponent archetype = archetypes.Get(card);

      SinglesCommerceProvider singles = SinglesCommerceProvider.Find();

      DataComposition composition = archetype.Composition;

      // The message shows the buy price times the count of the card's archetype stack.
      yield return exec.Execute(new ShowDialog(
        
        ContextQuery.Before<ShowDialogContext>(),
        
        "Buy Cards", 
        
        "This cards are going to be yours\n" +
        
        string.Format("{0} x {1}", singles.GetBuyPrice(composition),composition.GetOne<hydra.deckeditor.ArchetypeStack>().Count) +
        
        "Will be charged, sure?", 
        
        ShowDialogParams.YesNo));

      ShowSpinner spinner = new ShowSpinner(ContextQuery.During<ShowSpinnerContext>(), "Fetching Stuff");

      yield return exec.Execute(spinner);

      yield return exec.Execute(transaction);

      // The spinner is hidden before the outcome is checked, whether or not the transaction
      // committed.
      yield return exec.Execute(spinner.Hide());

      // If the transaction neither committed nor reported an error, the command ends without
      // further feedback.
      if (transaction.IsCommitted)
      {

        Finder.Find<SinglesCommerceProvider>().Extras.Add(card);

      }

      else if (transaction.Error != null)
      {

        yield return exec.Execute(new ShowError(ContextQuery.During<ShowErrorContext>(), transaction.Error));

      }

    }

  }

}
