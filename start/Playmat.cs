// The engine's part of the start: the match scene's objects, as the scene file would set them.
using System.Linq;
using UnityEngine;

public static partial class Program
{
    /// <summary>
    /// The Match scene: the selection, given the board game's choices by its registrar, the
    /// consumer that plays the match's messages on its own command queue, and the match data the
    /// game state configures; the commands each choice runs, the render pass and its
    /// configurations, the anchors the dedications show on, the camera over the pond, the pond,
    /// the click and drag, the hints, the options button, menu, resign and challenges dialogs, the
    /// standings and the dialog that leaves for the menus, the prompt, and the tutorial's popups.
    /// </summary>
    private static void createMatch()
    {
        var playmat = new GameObject("Playmat");
        playmat.AddComponent<solnerex.core.match.selection.Selection>();
        playmat.AddComponent<zen.ZenSelectionRegistrar>();
        playmat.AddComponent<zen.match.MatchCommandQueue>();
        playmat.AddComponent<ZenMatchMessageConsumer>();
        playmat.AddComponent<zen.match.ZenMatchData>();
        playmat.AddComponent<zen.src.match.selection.components.ZenSelectionNodeCommandFactory>();
        playmat.AddComponent<solnerex.core.rendererManagement.RendererManager>();
        playmat.AddComponent<zen.match.renderer.ZenMatchConfiguration>();
        playmat.AddComponent<ZenClientEventResponder>();
        // Where the dedications, their choice, the bank and the expansion's choices are shown.
        var anchors = playmat.AddComponent<zen.src.match.monobehaviours.AnchorProvider>();
        anchors.DedicationRoot = part<Animator>(anchors);
        anchors.BankRoot = part<Animator>(anchors);
        anchors.FavorToHonorRoot = part<Animator>(anchors);
        anchors.EmperorExchangeChoiceRoot = part<Animator>(anchors);
        anchors.DedicationChoiceRoot = part<zen.src.match.monobehaviours.renderers.CustomChoiceRenderer>(anchors);
        setField(anchors.DedicationChoiceRoot, "Choices", Enumerable.Range(0, 3).Select(choice => part<UnityEngine.UI.Button>(anchors.DedicationChoiceRoot)).ToArray());
        // The expansion's favor to honor and emperor exchange choices, two buttons each.
        foreach (var root in new[] { anchors.FavorToHonorRoot, anchors.EmperorExchangeChoiceRoot })
            setField(root.gameObject.AddComponent<zen.src.match.monobehaviours.renderers.CustomChoiceRenderer>(), "Choices", Enumerable.Range(0, 2).Select(choice => part<UnityEngine.UI.Button>(root)).ToArray());
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.SetParent(playmat.transform);
        camera.AddComponent<Camera>();
        camera.AddComponent(typeof(cardinal.GameInit).Assembly.GetType("zen.match.camera.TargetTrackingCamera"));
        part<zen.src.zen.match.pile.PondArea>(playmat.transform);
        var drag = part<ZenClickAndDrag>(playmat.transform);
        setField(drag, "handPlane", part<RectTransform>(drag));
        var hinter = part<ZenHinter>(playmat.transform);
        foreach (var field in typeof(ZenHinter).GetFields())
            if (field.FieldType == typeof(Animator))
                field.SetValue(hinter, Resources.Load<Animator>(field.Name));
        hinter.coordinateHintPrefab = hint<CoordinateHintRenderer>("CoordinateHint");
        hinter.tileInHandPrefab = hint<TileHintRenderer>("TileInHandHint").gameObject.AddComponent<Animator>();
        // The options button, with the mark a completed challenge shows on it until the challenges
        // open, the options menu it pauses the match with and the resign dialog.
        var options = part<zen.src.match.monobehaviours.OptionsMenuButton>(playmat.transform);
        setField(options.gameObject.AddComponent<zen.src.match.monobehaviours.renderers.ChallengeCompletedSubscriber>(), "target", part<RectTransform>(options).gameObject);
        dialog(playmat, typeof(zen.src.match.monobehaviours.renderers.dialogs.OptionsPlaymatRenderer));
        dialog(playmat, typeof(zen.src.match.monobehaviours.renderers.dialogs.ResignDialogRenderer));
        // The challenges the options menu opens.
        challengeDialog(playmat);
        // The standings the match's results show, four rows on their panel, and the dialog that
        // leaves the match for the menus.
        var results = part<zen.src.match.monobehaviours.GameResultsRenderer>(playmat.transform);
        var panel = part<Animator>(results);
        setField(results, "panel", panel);
        setField(results, "yourPlace", part<UnityEngine.UI.Image>(panel));
        setField(results, "yourPlaceImages", Enumerable.Range(0, 5).Select(place => Resources.Load<Sprite>("YourPlace" + place)).ToArray());
        foreach (var field in new[] { "numbers", "names", "scores", "eloChanges", "elos" })
            setField(results, field, Enumerable.Range(0, 4).Select(row => part<UnityEngine.UI.Text>(panel)).ToArray());
        foreach (var field in new[] { "playerBackers", "nonPlayerBackers" })
            setField(results, field, Enumerable.Range(0, 4).Select(row => part<RectTransform>(panel).gameObject).ToArray());
        setField(results, "doneButton", part<UnityEngine.UI.Button>(panel));
        var resigned = dialog(playmat, typeof(cardinal.GameInit).Assembly.GetType("zen.src.match.monobehaviours.renderers.dialogs.HasResignedDialogRenderer"));
        foreach (var field in new[] { "username", "unrankedname", "EloChange", "NewEloScore" })
            setField(resigned, field, part<UnityEngine.UI.Text>(resigned));
        var shield = part<zen.src.menus.ClickShield>(playmat.transform);
        setField(shield, "shield", shield.gameObject.AddComponent<CanvasGroup>());
        var prompt = part<zen.src.match.monobehaviours.PromptRenderer>(playmat.transform);
        var shown = part<Animator>(prompt);
        shown.gameObject.SetActive(false);
        setField(prompt, "animator", shown);
        foreach (var field in new[] { "promptText", "hideButtonText", "yesButtonText", "noButtonText" })
            setField(prompt, field, part<UnityEngine.UI.Text>(prompt));
        foreach (var field in new[] { "skipButton", "hideButton", "yesButton", "noButton" })
            setField(prompt, field, part<UnityEngine.UI.Button>(prompt));
        setField(prompt, "positionOverrideTarget", part<RectTransform>(prompt));
        // The active player's lanterns, whose input context a discard turns on while the player
        // picks the lanterns to give back.
        part<zen.ActivePlayerLanternHeirarchy>(playmat.transform).gameObject.AddComponent<solnerex.core.input.context.CreateHeirarchicalInputContext>().enabled = false;
        // The tutorial's popups, a wide and a narrow one, each off until shown, and their texts.
        var tutorial = part<zen.src.match.monobehaviours.TutorialRenderer>(playmat.transform);
        foreach (var field in new[] { "wideanimator", "narrowAnimator" })
        {
            var popup = part<Animator>(tutorial);
            popup.gameObject.SetActive(false);
            setField(tutorial, field, popup);
        }
        foreach (var field in new[] { "widePromptText", "narrowPromptText" })
            setField(tutorial, field, part<UnityEngine.UI.Text>(tutorial));
    }

    /// <summary>
    /// A tile's hint prefab: a hint prefab for each lantern colour, and an anchor on each side.
    /// </summary>
    private static T hint<T>(string name) where T : Component
    {
        var hint = Resources.Load<T>(name);
        setField(hint, "colorPrefabs", System.Enum.GetNames(typeof(zen.enums.Colors)).Select(color => Resources.Load<Animator>(name + color).transform).ToArray());
        setField(hint, "anchors", Enumerable.Range(0, 4).Select(side =>
        {
            var anchor = new GameObject("Anchor" + side).transform;
            anchor.SetParent(hint.transform);
            return anchor;
        }).ToArray());
        return hint;
    }
}
