/*
 * Command that offers a one-time gold tutorial dialog once the wallet has loaded. The dialog
 * appears only when the player holds at least the threshold in gold, the preference still allows
 * it and solo arena is unlocked. A voiceover plays alongside the dialog, and the command waits for
 * the dialog to close. It then switches to the adventure scene in quest mode or to the store,
 * depending on the button pressed.
 */
using cardinal.data;
using cardinal.preferences;
using cardinal.src.account;
using cardinal.src.dialogs;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.data;
using solnerex.core.data.async;
using solnerex.core.data.composition;
using solnerex.core.commerce;
using solnerex.core.localization;

using System.Collections;
using System.Collections.Generic;

namespace cardinal.src.commerce
{
  class GoldTutorial : Command
  {
    private WalletProvider wallet;
    private PlayVoiceover goldTutorialVo;
    /// <summary>
    /// The tutorial is offered at or above this gold amount, so 150 qualifies and 149 does not.
    /// </summary>
    private int tutorialThreshold = 150;

    protected override IEnumerator execute()
    {
      wallet = Finder.FindOrThrow<WalletProvider>();
      // The load command is started but not awaited, and the loop below polls Initialized each
      // frame instead. A wallet that never initializes keeps this command running.
      CommandUtil.Execute(new LoadAsyncData(wallet));
      while(!wallet.Initialized) yield return null;

      var locks = Finder.FindOrThrow<AccountProvider>().Account.GetOne<FeatureLocks>();

      if(wallet.Get(hydra.enums.CurrencyNames.Gold).GetValue() >= tutorialThreshold &&
         Prefs.ShowGoldTutorial &&
         !locks.ArenaSoloLocked)
      {
        CommonDialogs dialogs = Finder.FindOrThrow<CommonDialogs>();
        IDialog dialog = dialogs.MessagePrefab;

        // The preference is cleared before the dialog opens, so the tutorial is not offered again
        // even if the dialog closes without a choice.
        Prefs.ShowGoldTutorial.Set(false);

        VersionedList<string> list = new VersionedList<string>();
        list.Add ("arena");
        list.Add ("packs");

        // The dialog writes the pressed button into returnData, which is read after the ShowDialog
        // command finishes.
        DialogReturnData returnData = new DialogReturnData ();
        DialogMessageData message = new DialogMessageData("tutorial.usingGold.VO1");
        SimpleDialogButtonModel arenaButton = new SimpleDialogButtonModel(new LocalizableText("tutorial.landing.goldDialogArenaButton"));
        SimpleDialogButtonModel storeButton = new SimpleDialogButtonModel(new LocalizableText("tutorial.landing.goldDialogStoreButton"));
        DataComposition dataComposition = new DataComposition
        {
          new DialogTitleData("tutorial.landing.goldTitle"),
          new SimpleListComponent<string> (list),
          returnData,
          message,
          new DialogButtonsData(
            true,
            new SimpleDialogButtonModel[] {
              arenaButton, storeButton
            }
            )
        };

        goldTutorialVo = new PlayVoiceover("tutorial.usingGold.VO1");

        // The voiceover is started without waiting, so it plays while the dialog is shown.
        CommandUtil.Execute(goldTutorialVo);
        yield return CommandUtil.Execute(new ShowDialog(dialog, dataComposition));

        // Index 0 is the arena button and index 1 the store button, matching their order in the
        // buttons array. Any other value leaves the scene unchanged.
        if (returnData.ClickedButtonIndex == 0)
        {
          AdventureProvider.Find().SelectedMode = cardinal.adventure.AdventureModes.Quest;
          CommandUtil.Execute(new ChangeScene(SceneName.Adventure));
        }
        else if (returnData.ClickedButtonIndex == 1)
        {
          CommandUtil.Execute(new ChangeScene(SceneName.Store));
        }
      }
    }
  }
}
