/*
 * Unity component that runs commands as coroutines on itself and can log each one. Raw enumerators
 * are wrapped through AsCommand first. The static lookups are marked obsolete as errors, which
 * sends callers to Finder.FindOrThrow.
 */
using System.Collections;
using UnityEngine;

namespace solnerex.core.commands {
public sealed class CommandExecutor : MonoBehaviour
{
    public bool LogExecutions;

    public Coroutine Execute(Command command)
    {
        if(LogExecutions) {
            UnityEngine.Debug.LogFormat("Executing: {0}", command);
        }
        // StartCoroutine drives the command through its own IEnumerator MoveNext.
        return StartCoroutine(command);
    }

    public Coroutine Execute(IEnumerator coroutine)
    {
        return Execute(coroutine.AsCommand());
    }

	[System.Obsolete("Use Finder.FindOrThrow", true)]
    public static CommandExecutor Get()
    {
        return Finder.FindOrThrow<CommandExecutor>();
    }

	[System.Obsolete("Use Finder.FindOrThrow", true)]
    public static CommandExecutor Find()
    {
        return Finder.FindOrThrow<CommandExecutor>();
    }
}
}
