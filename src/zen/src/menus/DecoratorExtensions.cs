/*
 * Looks up the spinner and wraps a coroutine command with the chosen spinner animator's "Visible"
 * parameter set to true, picking the blocking or non-blocking animator by the given type.
 */
using System;
using solnerex.core;
using solnerex.core.commands;
using UnityEngine;
using System.Collections;

namespace zen.src.menus
{
    public static class DecoratorExtensions
    {
        public static IFailable WithSpinner(this IEnumerator command, ZenSpinner.Type type = ZenSpinner.Type.Blocking)
        {
            var spinner = Finder.FindOrThrow<ZenSpinner>();

            // A blocking spinner first hides a visible non-blocking one, so the two are not shown
            // together.
            if (type == ZenSpinner.Type.Blocking && spinner.NonBlockingAnimator.GetBool("Visible"))
            {
                spinner.NonBlockingAnimator.SetBool("Visible", false);
            }

            var animator = type == ZenSpinner.Type.Blocking ? spinner.Animator : spinner.NonBlockingAnimator;
            return command.WithAnimationParameter(animator, "Visible", true);
        }
    }
}
