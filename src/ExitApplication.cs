/*
 * Runs as a command that quits the application. By default it first lets an
 * ExitApplicationEndorser act on an ExitApplicationRequest, and the quit is cancelled if the
 * request comes back denied; the forced constructor skips that check. After calling
 * Application.Quit the coroutine keeps yielding until Application.isPlaying turns false.
 */
using System.Collections;
using UnityEngine;
using solnerex.core.commands;

public class ExitApplication : Command
{
    readonly bool forced = false;

    public ExitApplication() : this(false)
    {

    }

    public ExitApplication(bool forced)
    {
        this.forced = forced;
    }

    override protected IEnumerator execute()
    {
        bool exit = false;

        if(forced == false)
        {
            ExitApplicationEndorser endorser = solnerex.core.Finder.FindOrThrow<ExitApplicationEndorser>();

            ExitApplicationRequest exitApplicationRequest = new ExitApplicationRequest();

            yield return endorser.Endorse(exitApplicationRequest);

            // Read only after the yielded endorsement has finished, so a denial made during it is
            // seen.
            exit = !exitApplicationRequest.Denied;
        } 
        else
        {
            exit = true;
        }

        if(exit == true)
        {
            exitApplication();

            // at this point the still engaged on application quit 
            // entity will leak and will not settle if this occurs.
            while (Application.isPlaying == true)
            {
                yield return null;
            }
        }
    }

    void exitApplication()
    {
        Application.Quit();
    }

}
