/*
 * Holds which stage an adventure is in (picking, playing or rewards) and that stage's model, plus
 * the shared entry ID, collection and deck info. Each setter calls markDirty only when the value
 * really changes. Each Init method checks the mode, clears all state, fills in the fields for one
 * stage and sets Initialized last. Clear and InitAdventureless leave the state at NONE.
 */
using System;
using cardinal.src.adventure;
using solnerex.core.draft;
using solnerex.core.draft.serialization;

/**
 * Manages the state of the local draft.
 */
namespace cardinal.adventure
{
	public class AdventureModel : VersionedModel
	{
		public enum States
		{
			NONE,
			Picking,
			Playing,
			Rewards
		}

		/// <summary>
		/// Fixed at construction; each Init call must pass a stage model with this same mode.
		/// </summary>
		public readonly AdventureModes Mode;

		private States _State;

		private DraftPickingModel _PickingModel;
		private AdventureDeckInfo _DeckInfo;
		private DraftPlayingModel _PlayingModel;
		private AdventureRewardsModel _RewardsModel;

		private DraftEntryID _DraftEntryID;
		private DraftCollectionInfo _Collection;

		private bool _Initialized;

		private SerializableDraftRecord draftRecord;
		
		public AdventureModel(AdventureModes mode)
		{
			Mode = mode;
		}

		public States State
		{
			get { return _State; }
			private set
			{
				// The equality check keeps repeated assignments of the same value from marking the
				// model dirty.
				if (_State == value) return;
				_State = value;
				markDirty();
			}
		}

		public DraftPickingModel PickingModel
		{
			get { return _PickingModel; }
			private set
			{
				if (_PickingModel == value) return;
				_PickingModel = value;
				markDirty();
			}
		}

		public AdventureDeckInfo DeckInfo
		{
			get { return _DeckInfo; }
			private set
			{
				if (_DeckInfo == value) return;
				_DeckInfo = value;
				markDirty();
			}
		}

		public DraftPlayingModel PlayingModel
		{
			get { return _PlayingModel; }
			private set
			{
				if (_PlayingModel == value) return;
				_PlayingModel = value;
				markDirty();
			}
		}

		public AdventureRewardsModel RewardsModel
		{
			get { return _RewardsModel; }
			private set
			{
				if (_RewardsModel == value) return;
				_RewardsModel = value;
				markDirty();
			}
		}

		public DraftEntryID DraftEntryID
		{
			get { return _DraftEntryID; }
			private set
			{
				if (_DraftEntryID == value) return;
				_DraftEntryID = value;
				markDirty();
			}
		}

		public DraftCollectionInfo Collection
		{
			get { return _Collection; }
			private set
			{
				if (_Collection == value) return;
				_Collection = value;
				markDirty();
			}
		}

		public bool Initialized
		{
			get { return _Initialized; }
			// Unlike the other setters, this one is public, so callers can change the flag without
			// Clear or an Init method.
			set
			{
				if (_Initialized == value) return;
				_Initialized = value;
				markDirty();
			}
		}

		private void assertInitialized()
		{
			if (!Initialized) throw new InvalidOperationException("Not Initialized.");
		}

		/// <summary>
		/// Throws ArgumentException when a stage model belongs to a different mode than this
		/// adventure.
		/// </summary>
		private void assertMode(AdventureModes mode)
		{
			if (mode != Mode) throw new ArgumentException("Mode does not match.");
		}

		/// <summary>
		/// Resets the state to NONE and each stage field to null, ending with Initialized false.
		/// draftRecord is not touched here.
		/// </summary>
		public void Clear()
		{
			State = States.NONE;
			Collection = null;
			DraftEntryID = null;
			PickingModel = null;
			PlayingModel = null;
			RewardsModel = null;
			DeckInfo = null;
			Initialized = false;
		}

		/// <summary>
		/// With no draft record, these read as 0 wins, 0 losses and not resigned.
		/// </summary>
		public int Wins { get { return draftRecord == null ? 0 : draftRecord.Wins; } }
		public int Losses { get { return draftRecord == null ? 0 : draftRecord.Losses; } }
		public bool Resigned { get { return draftRecord != null && draftRecord.Resigned; } }

		public AdventureMapModel Map
		{
			get
			{
				// Only the playing and rewards stages carry a map; other states return null.
				switch (State)
				{
					case States.Playing: return PlayingModel.Map;
					case States.Rewards: return RewardsModel.Map;
					default: return null;
				}
			}
		}

		public void InitAdventureless()
		{
			Clear();
			State = States.NONE;
			Initialized = true;
		}

		public void InitPicking(
			DraftEntryID draftEntryID,
			DraftPickingModel model,
			DraftCollectionInfo collection,
			AdventureDeckInfo deckInfo
			)
		{
			// The mode is checked before Clear, so a mismatched model throws and leaves the
			// current state untouched.
			assertMode(model.Mode);
			Clear();
			DraftEntryID = draftEntryID;
			State = States.Picking;
			PickingModel = model;
			DeckInfo = deckInfo;
			Collection = collection;
			// Initialized is set last, so it turns true only after every stage field is in place.
			Initialized = true;
		}

		public void InitPlaying(
			DraftEntryID draftEntryID,
			DraftPlayingModel model,
			DraftCollectionInfo collection,
			SerializableDraftRecord draftRecord,
			AdventureDeckInfo deckInfo
			)
		{
			assertMode(model.Mode);
			Clear();
			DraftEntryID = draftEntryID;
			State = States.Playing;
			PlayingModel = model;
			DeckInfo = deckInfo;
			Collection = collection;
			// The draft record is assigned directly, with no change check, and does not call
			// markDirty itself.
			this.draftRecord = draftRecord;
			Initialized = true;
		}

		public void InitRewards(
			DraftEntryID draftEntryID,
			AdventureRewardsModel model,
			SerializableDraftRecord draftRecord,
			DraftCollectionInfo collection,
			AdventureDeckInfo deckInfo
			)
			{
				assertMode(model.Mode);
				Clear();
				DeckInfo = deckInfo;
				DraftEntryID = draftEntryID;
				State = States.Rewards;
				RewardsModel = model;
				Collection = collection;
				this.draftRecord = draftRecord;
				Initialized = true;
			}
	}
}
