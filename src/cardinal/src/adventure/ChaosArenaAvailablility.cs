using System;
using hydra.adventure.messages.incoming;
using hydra.adventure.messages.outgoing;
using hydra.enums;
using solnerex.core.session;
using solnerex.core.wargServer;

namespace cardinal.src.adventure {
/// <summary>
/// Whether the chaos arena shows and takes entries, from the server's chaos arena status: Off
/// while it does not show, Open or EntryCountdown while it takes entries (the latter with an end
/// time), PlayCountdown once entries closed and the runs still play until an end time, Invisible
/// once that has passed too.
/// </summary>
public class ChaosArenaAvailablility {

	public enum States {
		Off,
		Invisible,
		Open,
		EntryCountdown,
		PlayCountdown
	}

	private readonly SessionProvider session;
	private ChaosArenaStatusUpdated status;

	public ChaosArenaAvailablility (cardinal.adventure.AdventureModel chaos, SessionProvider session) {
		this.session = session;
		session.AddListener<ChaosArenaStatusUpdated>(handle);
		session.AddListener<SessionProvider.Disconnected>(disconnected);
	}

	public bool Initialized {
		get { return status != null; }
	}

	/// <summary>
	/// Asks the server for the status; it answers now and again whenever the status changes.
	/// </summary>
	public void Initialize () {
		session.Write(new RequestChaosArenaStatus());
	}

	public States State {
		get {
			if (status == null || status.Status == ChaosArenaStatus.NotVisible) {
				return States.Off;
			}
			if (status.Status == ChaosArenaStatus.VisibleUnlocked) {
				if (status.EntryEndsAt == null) {
					return States.Open;
				}
				if (remaining(status.EntryEndsAt) > TimeSpan.Zero) {
					return States.EntryCountdown;
				}
			}
			// Entries are closed: a run still plays until the play end time.
			return remaining(status.PlayEndsAt) > TimeSpan.Zero ? States.PlayCountdown : States.Invisible;
		}
	}

	/// <summary>
	/// Time left in the current countdown; zero in the other states.
	/// </summary>
	public TimeSpan TimeRemaining {
		get {
			switch (State) {
			case States.EntryCountdown:
				return remaining(status.EntryEndsAt);
			case States.PlayCountdown:
				return remaining(status.PlayEndsAt);
			default:
				return TimeSpan.Zero;
			}
		}
	}

	private TimeSpan remaining (long? endsAt) {
		if (endsAt == null) {
			return TimeSpan.Zero;
		}
		TimeSpan left = WargTime.FromMilliseconds(endsAt.Value) - session.Session.ServerTimeNow();
		return left > TimeSpan.Zero ? left : TimeSpan.Zero;
	}

	private void handle (ChaosArenaStatusUpdated evt) {
		status = evt;
	}

	private void disconnected () {
		status = null;
	}
}
}
