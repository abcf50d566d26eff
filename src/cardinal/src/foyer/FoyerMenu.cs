/*
 * Holds two small foyer helpers. LoginWait is a versioned data component with a login queue
 * position and a duration. OverridableDeviceID returns the device unique identifier through the
 * DeviceID alias.
 */
using cardinal.src.scenes.transitions;
using solnerex.core;
using solnerex.core.commands;
using UnityEngine;
using solnerex.core.data.composition;
using solnerex.core.account;
using DeviceID = solnerex.core.device.DeviceUniqueIdentifier;
using cardinal.src.login.authentication;
using cardinal.src.data;

namespace cardinal.src.foyer
{
	public class LoginWait : VersionedDataComponent
	{
		public LoginWait(int positionInQueue, long duration)
		{
			PositionInQueue = positionInQueue;
			Duration = duration;
		}

		public int PositionInQueue
		{
			get;
			private set;
		}

		public long Duration
		{
			get;
			private set;
		}

		/// <summary>
		/// Both values are assigned before markDirty, so the single change mark covers the pair.
		/// The constructor sets them without marking.
		/// </summary>
		public void Set(int positionInQueue, long duration)
		{
			PositionInQueue = positionInQueue;
			Duration = duration;

			markDirty();
		}
	}

	public static class OverridableDeviceID
	{
		public static string DeviceUniqueIdentifier
		{
			get
			{
				return DeviceID.ID;
			}
		}
	}
}
