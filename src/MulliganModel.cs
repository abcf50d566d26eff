/*
 * Holds whether the mulligan UI is active, plus Minimized and ShowDialog flags. Each setter marks
 * the model dirty only when the value really changes. Active is worked out again lazily whenever
 * Active or Version is read, and once it turns false it stays false, because updateActive does
 * nothing unless active is still true.
 */
using solnerex.core;
using hydra.enums;

public class MulliganModel : VersionedModel
{
    private readonly HydraPlaymatData playmat;
    private bool active = true;
    private HydraMatchData match;

    public MulliganModel( HydraPlaymatData playmat )
    {
        this.playmat = playmat;
    }

    public bool Active
    {
        get
        {
            updateActive();
            return active;
        }
        
        private set
        {
            if(active != value)
            {
                active = value;
                markDirty();
            }
        }
    }
    
    /// <summary>
    /// Example: a playmat phase that is set and is not StartGame makes it false. A null phase, or
    /// StartGame, falls through to the match option, so PlayerHasNoMulligan = true also makes it
    /// false.
    /// </summary>
    private void updateActive()
    {
        if(active)
        {
            if(match == null)
            {
                // The match data is looked up on first need and then kept.
                Finder.TryFind<HydraMatchData>( out match );
            }
            
            bool show;

            if(playmat != null && playmat.Phase.HasValue && playmat.Phase != Phases.StartGame)
            {
                show = false;
            }
            else
            {
                show = !match.Options.PlayerHasNoMulligan;
            }
            
            // Goes through the setter, so a real change marks the model dirty.
            Active = show;
        }
    }
    
    private bool _Minimized;
    public bool Minimized
    {
        get { return _Minimized; }
        set
        {
            if(_Minimized != value)
            {
                _Minimized = value;
                markDirty();
            }
        }
    }
    
    private bool _ShowDialog;
    public bool ShowDialog
    {
        get { return _ShowDialog; }
        set
        {
            if (_ShowDialog != value)
            {
                _ShowDialog = value;
                markDirty();
            }
        }
    }
    
    public void End()
    {
        Active = false;
    }

    /// <summary>
    /// Reading Version runs updateActive first, so a subscriber that polls the version sees the
    /// dirty mark when Active flips.
    /// </summary>
    public override ulong Version
    {
        get
        {
            updateActive();
            return base.Version;
        }
    }
}
