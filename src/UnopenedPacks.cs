/*
 * Lists the player's unopened packs. On start it binds to the model of the scene's
 * OwnedPacksProvider, throwing if none exists. Each dirty update refills the item list with one
 * archetype per stack, and the back button changes the scene to the main menu.
 */
using cardinal.src.packOpening;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.events;
using solnerex.core.input.click;
using solnerex.core.layout.itemlist;
using hydra.deckeditor;
using System.Linq;
using UnityEngine;

public class UnopenedPacks : VersionedView<OwnedPacks> {
    [SerializeField]
    private ItemList packList;

    [SerializeField]
    private Transform backButton;

    protected override void Start() {
        base.Start();

        Model = Finder.FindOrThrow<OwnedPacksProvider>().Model;
        backButton.AddListener<ClickedEvent>(backClicked);
    }

    private void OnDestroy() {
        backButton.RemoveListener<ClickedEvent>(backClicked);
    }

    protected override void dirtyUpdate() {
        packList.SetData(Model.Stacks.Select(stack => stack.Archetype));
    }

    private void backClicked() {
        Finder.FindOrThrow<CommandExecutor>().Execute(new ChangeScene(cardinal.SceneName.MainMenu));
    }
}
