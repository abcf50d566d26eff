using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using solnerex.core;
using solnerex.core.localization;

[RequireComponent(typeof(Text))]
public class PromptRenderer : MonoBehaviour, IPrompt
{
    protected Text _textArea;
    private LocalizedString model = null;
    private UInt64 cached;

    /// <summary>Provides a reference to the Text object this instance is provideing rendering for, caching the result in the _textArea field, which may be assigned externally prior to calling the textArea property if desired.</summary>
    /// <value>Component reference (never null)</value>
    protected Text textArea
    {
        get { return _textArea == null ? _textArea = this.GetComponent<Text>() : _textArea; }
    }

    /// <summary>
    /// Coroutine start: waits a frame at a time until the match consumer is Initialized. Until then
    /// model stays null, so Update draws nothing.
    /// </summary>
    IEnumerator Start()
    {
        var match = Finder.FindOrThrow<HydraMatchMessageConsumer>();
        while(!match.Initialized)
        {
            yield return null; 
        }
        model = match.SelectionModel.Prompt;
    }

    void Update()
    {
        // Redraws only when the prompt's Version differs from the last one drawn. cached starts at
        // 0, so a first Version of 0 is not drawn until it changes.
        if (model != null && cached != model.Version)
        {
            cached = model.Version;
            dirtyUpdate();
        }
    }

    /// <summary>
    /// cached has already moved on before this check, so a version that arrives while the object is
    /// inactive is not shown until the next version change.
    /// </summary>
    void dirtyUpdate()
    {
        //each render controller exists for the entire match, so we manually disable them (they're already disabled per global options)
        if (gameObject.activeSelf)
        {
            //whatever this script is ultimately meant to display, we just cram the string into the text object :/
            this.textArea.text = model.DisplayText == null ? null : model.DisplayText;
        }
    }

    GameObject IGameObject.gameObject
    {
        get { return gameObject; }
    }

    Transform IGameObject.transform
    {
        get { return transform; }
    }

}
