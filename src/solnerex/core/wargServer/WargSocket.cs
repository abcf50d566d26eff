/*
 * Runs one TCP connection to the server, optionally over TLS, using a length-prefixed frame
 * format. Connect opens the stream and starts a background thread that reads raw frames, measures
 * ping round trips and queues all other frames; Read takes frames from that queue on the caller's
 * thread, deserializes them and hands out bundle contents one message at a time. Write serializes
 * on the caller's thread. Every failure path ends in Close, which moves the state to Closed
 * permanently and wakes any reader blocked on the queue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using solnerex.core.networking.wargServer.exceptions;
using solnerex.core.wargServer.raw;
using solnerex.core.wargServer.serialized;
using solnerex.core.networking;
using UnityEngine;

namespace solnerex.core.wargServer
{
	public sealed class WargSocket : IDisposable
	{
		private const int WRITE_LOCK_TIMEOUT = 3000;
		private const int WRITE_LOCK_RETRY = 5;

		public enum State
		{
			INITIAL = 0,
			Connected,
			Closed
		}

		public WargSocket(string hostname, int port, bool useSSL, WargSocketLogConfiguration logConfiguration = null,
									X509Certificate2Collection serverCertificates = null, X509Certificate2Collection clientCertificates = null)
		{
			client = new TcpClient();
			this.hostname = hostname;
			this.port = port;
			this.useSSL = useSSL;
			// Without a configuration, a default with LogType.None is used.
			this.logConfiguration = logConfiguration ?? new WargSocketLogConfiguration(null, LogType.None);
			this.serverCertificates = serverCertificates;
			this.clientCertificates = clientCertificates;
			readThread = new Thread(readFromSocket);
			readQueue = new Queue<RawMessage>();
			// Ping round-trip samples, locked because the read thread adds to them while
			// LatencyAverage reads them from other threads.
			latencyAverages = new AverageIntFromSamples(3);
			defaultFlags = new RawFlags();
		}


		public State CurrentState { get { return currentState; } }

		public SocketError SocketError { get; private set; }

		public int LatencyAverage
		{
			get
			{
				// While a ping is unanswered, the time it has waited so far is passed to WithInt,
				// so the figure takes the outstanding ping into account.
				if (waitingForPong)
				{
					var unaccountedPing = System.Environment.TickCount - lastPingTime;
					lock (latencyAverages)
					{
						return latencyAverages.WithInt(unaccountedPing);
					}
				}
				else return latencyAverage;
			}
		}

		public WargSocketLogConfiguration LogConfiguration { get { return logConfiguration; } }


		public void Connect()
		{
			lock (lockObject)
			{
				// Only one Connect is allowed per instance, even after a failed attempt, because
				// failure closes the socket.
				if (CurrentState != State.INITIAL) throw new System.InvalidOperationException("Connect already called on socket.");

				try
				{
					bool connected = false;
					try
					{
						client.Connect(hostname, port);
						connected = true;
					}
					catch (System.ArgumentNullException e)
					{
						// Argument errors from TcpClient.Connect are turned into the program's own
						// hostname and port exceptions.
						throw new InvalidHostname(e);
					}
					catch (System.ArgumentOutOfRangeException e)
					{
						throw new InvalidPort(e);
					}

					if (connected)
					{
						if (useSSL)
						{
							var certValidator = new CertificateValidator(serverCertificates, true, true);
							// The validator is built from the given server certificates; the TLS
							// host name is fixed, only TLS 1.2 and 1.3 are offered, and
							// certificate revocation is checked.
							netStream = new SslStream(client.GetStream(), false, certValidator.ValidateRemoteCertificate, certValidator.SelectLocalCertificate);
							((SslStream)netStream).AuthenticateAsClient("solnerex", clientCertificates, SslProtocols.Tls12 | SslProtocols.Tls13, true);
						}
						else netStream = client.GetStream();
						// The state must be Connected before the thread starts, because the read
						// loop exits at once in any other state.
						currentState = State.Connected;
						readThread.Start();
						rawWriter = new RawWriter(netStream);
						var pingMessage = new Dictionary<string, string>();
						pingMessage.Add("name", "Ping");
						pingMessage.Add("value", null);
						// The ping frame body is serialized once here and reused by every
						// SendPing.
						pingBytes = rawWriter.GetMessageBytes(pingMessage, logConfiguration);
					}
				}
				catch (System.Exception)
				{
					// Any failure, including a TLS handshake error, closes the client before the
					// exception reaches the caller.
					Close();
					throw;
				}
			}
		}

		public bool SendPing()
		{
			var ret = false;

			// Only one ping is outstanding at a time; returns false while its pong is still
			// awaited. rawWriter and pingBytes exist only after a successful Connect.
			if (!waitingForPong)
			{
				lastPingTime = System.Environment.TickCount;
				waitingForPong = true;
				rawWriter.Write(pingBytes, new RawFlags() {PingPong = true});
				ret = true;
			}
			return ret;
		}

		private void readFromSocket()
		{
			// doing this in the thread so we don't block when the user wants to connect.
			var reader = new RawReader(netStream);

			try
			{
				while (currentState == State.Connected)
				{
					var m = reader.Read();
					// A null frame means the stream ended, so the socket closes and the loop
					// stops.
					if (m != null)
					{
						if (m.IsPingPong)
						{
							var newLatencyTime = System.Environment.TickCount;
							lock (latencyAverages)
							{
								// Example: a ping sent at tick 10,000 and answered at tick 10,045
								// adds a 45 ms sample.
								latencyAverages.Add(newLatencyTime - lastPingTime);
								latencyAverage = latencyAverages.Average;
							}
							waitingForPong = false;
						}
						else if (currentState == State.Connected)
						{
							// The state is checked again because Close may run between the read
							// and the enqueue, and a closed socket's queue must stay empty.
							lock (readQueue)
							{
								readQueue.Enqueue(m);
								// Wakes one Read waiting on an empty queue.
								Monitor.Pulse(readQueue);
							}
						}
					}
					else Close();
				}
			}
			catch (ObjectDisposedException) {}
			catch (SocketException e)
			{
				// Expected connection losses are not logged; the socket error code is passed on to
				// Close.
				if (!e.SocketErrorCode.IsNetworkConnectionRelated()) Debug.LogException(e);
				Close(e.SocketErrorCode);
			}
			catch (IOException)
			{
				Close();
			}
			catch (System.Exception e)
			{
				var inner = e.InnerException ?? e;
				// Wrapped disposal and I/O errors are logged only inside the Unity editor.
				if (!(inner is ObjectDisposedException || inner is IOException) || Application.isEditor ) Debug.LogException(inner);
				Close();
			}
		}

		public object Read()
		{
			if (CurrentState != State.Connected) throw new System.InvalidOperationException("Socket not connected.");

			object ret = null;

			try
			{
				// A bundle already being read is drained before any new frame is taken from the
				// queue.
				if (bundleReader == null)
				{
					RawMessage raw = null;
					lock (readQueue)
					{
						if (CurrentState != State.Connected)
							throw new System.InvalidOperationException("Socket disconnected while waiting for lock!");

						// Blocks until the read thread enqueues a frame or Close pulses; after a
						// Close the queue is empty and Read returns null.
						if (readQueue.Count == 0) Monitor.Wait(readQueue);
						if (readQueue.Count > 0) raw = readQueue.Dequeue();
					}

					if (raw != null)
					{
						ret = raw.Deserialize(logConfiguration, readBuffer);
						// A bundle starts a reader that the block below drains; a frame that
						// deserializes to Unparseable is skipped by calling Read again, which may
						// block for the next frame.
						if (ret is MessageBundleMessage) bundleReader = new MessageBundleReader(ret as MessageBundleMessage);
						else if (ret is messages.Unparseable) ret = Read();
					}
				}

				if (bundleReader != null)
				{
					ret = bundleReader.Read();
					// Dropping the reader once all its messages are returned sends the next Read
					// back to the queue.
					if (bundleReader.Remaining < 1) bundleReader = null;
				}
			}
			catch
			{
				// Any error while reading or deserializing closes the socket before the exception
				// propagates.
				Close();
				throw;
			}
			return ret;
		}

		public void Write(object message)
		{
			write(message, defaultFlags);
		}

		private void write(object message, RawFlags flags)
		{
			if (CurrentState != State.Connected) throw new System.InvalidOperationException("Socket not connected.");

			try
			{
				rawWriter.Write(message, logConfiguration, flags);
			}
			catch (SocketException e)
			{
				Close(e.SocketErrorCode);
				throw;
			}
			catch
			{
				// Errors other than SocketException are recorded with the generic
				// SocketError.SocketError code.
				Close(SocketError.SocketError);
				throw;
			}
		}

		public void Close(SocketError socketError = SocketError.Disconnecting)
		{
			lock (lockObject)
			{
				// Only the close that actually shuts the client sets SocketError, so the first
				// recorded error is kept.
				if (client.Connected)
				{
					client.Close();
					SocketError = socketError;
				}
				currentState = State.Closed;
				// readQueue is locked inside lockObject here; clearing and pulsing releases a Read
				// blocked in Monitor.Wait.
				lock (readQueue)
				{
					readQueue.Clear();
					Monitor.Pulse(readQueue);
				}
				waitingForPong = false;
			}
		}

		void IDisposable.Dispose()
		{
			Close();
		}


		private readonly TcpClient client;
		private readonly string hostname;
		private readonly int port;
		private readonly bool useSSL;
		private readonly WargSocketLogConfiguration logConfiguration;
		private readonly X509Certificate2Collection serverCertificates;
		private readonly X509Certificate2Collection clientCertificates;
		private readonly Thread readThread;
		private readonly byte[] readBuffer = new byte[8192];
		private readonly Queue<RawMessage> readQueue;
		private readonly AverageIntFromSamples latencyAverages;
		private readonly RawFlags defaultFlags;
		private readonly object lockObject = new object();
		private Stream netStream;
		private RawWriter rawWriter;
		private byte[] pingBytes;
		private MessageBundleReader bundleReader;
		private volatile int lastPingTime;
		private volatile bool waitingForPong;
		private volatile State currentState;
		private int latencyAverage;
	}
}
