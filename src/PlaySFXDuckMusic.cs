/*
 * Starts a ducking sound-effect command for the serialized sound name on Start, and skips it if
 * the object is disabled before it completes.
 */
using UnityEngine;

public class PlaySFXDuckMusic : MonoBehaviour
{
    [SerializeField]
    private string SoundName = null;

    PlaySFXWithDucking command;

    void Start()
    {
        command = new PlaySFXWithDucking(SoundName, false);
        solnerex.core.Finder.FindOrThrow<solnerex.core.commands.CommandExecutor>().Execute(command);
    }

    void OnDisable()
    {
        if(command != null && !command.Completed)
        {
            command.Skip();
        }
    }
}
