/*
 * Turns tutorial client actions into runnable Command objects. The constructor fills a table that
 * maps each supported action type to a creator method. Create looks up the action's runtime type,
 * and the matching creator casts the action and wraps it in its command. Types with no entry are
 * logged and replaced by a Noop, so callers always get a command back.
 */
#region

using System;
using System.Collections.Generic;
using solnerex.core.commands;
using solnerex.core.eventTriggers.clientActions;
using solnerex.core.eventTriggers.clientTriggers;
using solnerex.core.eventTriggers.commands;
using solnerex.core.localization;
using hydra.tutorials.commands;
using UnityEngine;

#endregion

public class ClientActionFactory
{
    /// <summary>
    /// Keyed by exact runtime type, so a subclass of a registered action type finds no entry and
    /// falls to the Noop path.
    /// </summary>
    readonly Dictionary<Type, Func<ClientTrigger, ClientAction, Command>> constructors;

    public ClientActionFactory()
        : base()
    {
        constructors = new Dictionary<Type, Func<ClientTrigger, ClientAction, Command>>();

        // Dictionary.Add throws ArgumentException on a repeated key, so registering one type twice
        // fails when the factory is built.
        constructors.Add(typeof(ShowArrow), createShowArrow);
        constructors.Add(typeof(HideArrow), createHideArrow);
        // Both voiceover action types map to VoiceoverCommand, one through its overload for the
        // newer type and one through its overload for the legacy type.
        constructors.Add(typeof(cardinal.src.tutorials.VoiceoverWithMessage), createVoiceover);
        constructors.Add(typeof(Voiceover), createLegacyVoiceover);
        constructors.Add(typeof(InstallEventResponse), createInstall);
        constructors.Add(typeof(UninstallEventResponse), createUninstall);
        constructors.Add(typeof(NopBlock), createNoop);
        constructors.Add(typeof(FailFeedback), createFailFeedback);
        constructors.Add(typeof(WaitForMouse), createWaitForMouse);
        constructors.Add(typeof(ShowPopup), createShowPopup);
        constructors.Add(typeof(ShowHighlightMessage), createHighlightMessage);
    }

    public Command Create(ClientTrigger trigger, ClientAction action)
    {
        Command cmd;
        Func<ClientTrigger, ClientAction, Command> constructor;

        // Each creator's cast matches the key it was stored under, so the casts below cannot fail
        // for actions routed through here.
        if (constructors.TryGetValue(action.GetType(), out constructor)) {
            cmd = constructor(trigger, action);
        }
        else {
            // Unknown actions still yield a command that does nothing, so the caller's flow
            // continues instead of stopping on a missing type.
            Debug.LogError("Dropping ClientAction: " + action.GetType());
            cmd = new Noop();
        }
        return cmd;
    }

    Command createShowArrow(ClientTrigger trigger, ClientAction genericAction)
    {
        return new ShowArrowCommand((ShowArrow)genericAction);
    }

    Command createHideArrow(ClientTrigger trigger, ClientAction genericAction)
    {
        return new HideArrowCommand((HideArrow)genericAction);
    }

    Command createVoiceover(ClientTrigger trigger, ClientAction genericAction)
    {
        return new VoiceoverCommand((cardinal.src.tutorials.VoiceoverWithMessage)genericAction);
    }

    Command createLegacyVoiceover(ClientTrigger trigger, ClientAction genericAction)
    {
        return new VoiceoverCommand((Voiceover)genericAction);
    }

    Command createInstall(ClientTrigger trigger, ClientAction genericAction)
    {
        return new InstallEventResponseCommand((InstallEventResponse)genericAction);
    }

    Command createUninstall(ClientTrigger trigger, ClientAction genericAction)
    {
        return new UninstallEventResponseCommand((UninstallEventResponse)genericAction);
    }

    Command createFailFeedback(ClientTrigger trigger, ClientAction genericAction)
    {
        FailFeedback feedback = (FailFeedback)genericAction;
        return new FailFeedbackCommand((LocalizedString)feedback.Text);
    }

    /// <summary>
    /// Unlike the other creators, this builds its command from the trigger and ignores the action.
    /// </summary>
    Command createNoop(ClientTrigger trigger, ClientAction genericAction)
    {
        return new NopBlockCommand(trigger);
    }

    Command createWaitForMouse(ClientTrigger trigger, ClientAction genericAction)
    {
        return new WaitForMouseCommand((WaitForMouse)genericAction);
    }

    Command createShowPopup(ClientTrigger trigger, ClientAction genericAction)
    {
        return new ShowPopupCommand((ShowPopup)genericAction);
    }

    Command createHighlightMessage(ClientTrigger trigger, ClientAction genericAction)
    {
        return new ShowHighlightMessageCommand((ShowHighlightMessage)genericAction);
    }
}
