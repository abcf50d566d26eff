/*
 * Runs one write-then-read exchange with a session on a background thread while the command's
 * coroutine polls the thread each frame. The worker stores the response or a caught exception in a
 * private State object. Once the thread ends, execute copies them into Status() and Response.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Threading;
using cardinal.login.messages.incoming;

using solnerex.core.commands;
using solnerex.core.wargServer;
using solnerex.core;

using UnityEngine;

namespace cardinal.src.foyer.commands
{
	/// <summary>
	/// Write and Read a message from the server on a background thread
	/// so that unity doesn't sit and wait for the server's response
	/// </summary>
	public class WriteAndRead : Command, IFailable
	{
		readonly WargSession session;
		readonly object message;
		/// <summary>
		/// Seconds of unscaled time; zero or negative means no limit.
		/// </summary>
		readonly float timeout;

		ErrorInfo status = ErrorInfo.NONE;

		public WriteAndRead(WargSession session, object message, float timeout = -1)
		{
			this.session = session;
			this.message = message;
			this.timeout = timeout;
		}

		public ErrorInfo Status()
		{
			return status;
		}

		public object Response
		{
			get;
			private set;
		}


		protected override IEnumerator execute()
		{
			Thread thread = new Thread(async);

			State state = new State();

			thread.Start(state);

			float start = Time.unscaledTime;

			while(thread.IsAlive)
			{
				// After the deadline, Abort is requested and the loop keeps yielding until the
				// thread actually ends. An abort landing inside the try is caught there, so the
				// result carries code -1.
				if(timeout > 0f && start + timeout < Time.unscaledTime)
				{
					thread.Abort();
					yield return null;
				}
				else
				{
					yield return null;
				}
			}

			status = state.Status;
			Response = state.Response;
		}


		void async(object obj)
		{
			State state = (State)obj;

			try
			{
				session.Write(message);
				state.Response = session.Read();
			}
			catch(Exception e)
			{
				// Any exception from Write or Read becomes code -1 with the exception attached,
				// and Response stays null.
				state.Status = new ErrorInfo
				{
					Code = -1,
					Exception = e
				};
			}
		}


		/// <summary>
		/// Only the worker thread writes to it, and execute reads it only after IsAlive turns
		/// false.
		/// </summary>
		private class State
		{
			public object Response;
			public ErrorInfo Status = ErrorInfo.NONE;
		}
	}
}
