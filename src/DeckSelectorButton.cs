/*
 * Base for deck-list buttons whose clickable state follows a subclass rule. Start finds the
 * command executor and the button and routes clicks to handleClick, and each dirty update copies
 * allowed into ButtonEnabled.
 */
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.events;
using solnerex.core.input.ui.button.FourState;
using solnerex.core.input.ui.button.events;
using hydra.data;
using UnityEngine;
using hydra.deckeditor.data;

[RequireComponent(typeof(FourStateButton))]
public abstract class DeckSelectorButton : VersionedSubscriber<DeckPermissionsData>
{
    protected FourStateButton button {get; private set;}
    protected CommandExecutor executor {get; private set;}
        
    protected override void start()
    {
        base.start();
        executor = Finder.FindOrThrow<CommandExecutor>();
        button = gameObject.GetComponentOrThrow<FourStateButton>();
        button.AddListener<ButtonClickedEvent>(handleClick);
    }

    protected override void dirtyUpdate()
    {
        var editingEnabled = allowed;
        button.ButtonEnabled = editingEnabled;
    }

    /// <summary>
    /// Read on every dirty update to enable or disable the button.
    /// </summary>
    protected abstract bool allowed { get; }

    protected abstract void handleClick();
}
