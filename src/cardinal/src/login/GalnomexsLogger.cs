/*
 * Fixed logging switches for the server connection: raw-layer message events, socket connection
 * and SSL events, and nothing from the serialization layer. Every member is an explicit interface
 * implementation returning a constant, so a value changes only by editing its getter and is read
 * only through an interface-typed reference. Explicit implementation also lets IRawLoggerConfig
 * and ISerialLoggerConfig members with the same name, such as LogReadingMessage, return different
 * values.
 */
using UnityEngine;
using solnerex.core.logging;
using solnerex.core.networking.wargServer;
using solnerex.core.networking.wargServer.raw;
using solnerex.core.networking.wargServer.serialized;

namespace cardinal.src.login
{
    /// <summary>
    /// Logging configuration for Server Messages.
    /// </summary>
    public class GalnomexsLogger : IWargSocketLoggerConfig, IRawLoggerConfig, ISocketLoggerConfig, ISerialLoggerConfig
    {
        /// <summary>
        /// Raw layer: the four message-level events, before and after reading or writing, are all
        /// logged.
        /// </summary>
        bool IRawLoggerConfig.LogReadingMessage
        {
            get { return true; }
        }

        bool IRawLoggerConfig.LogReadMessage
        {
            get { return true; }
        }

        bool IRawLoggerConfig.LogWritingMessage
        {
            get { return true; }
        }

        bool IRawLoggerConfig.LogWroteMessage
        {
            get { return true; }
        }

        /// <summary>
        /// The four byte-level raw events are all off.
        /// </summary>
        bool IRawLoggerConfig.LogReadBytes
        {
            get { return false; }
        }

        bool IRawLoggerConfig.LogReadingBytes
        {
            get { return false; }
        }

        bool IRawLoggerConfig.LogWritingBytes
        {
            get { return false; }
        }

        bool IRawLoggerConfig.LogWroteBytes
        {
            get { return false; }
        }

        /// <summary>
        /// Socket layer: connecting, connected, disconnected, SSL authentication and connect
        /// exceptions are logged; only LogDisconnecting is off.
        /// </summary>
        bool ISocketLoggerConfig.LogConnected
        {
            get { return true; }
        }

        bool ISocketLoggerConfig.LogConnecting
        {
            get { return true; }
        }

        bool ISocketLoggerConfig.LogDisconnected
        {
            get { return true; }
        }

        bool ISocketLoggerConfig.LogDisconnecting
        {
            get { return false; }
        }

        bool ISocketLoggerConfig.LogAuthenticatingSsl
        {
            get { return true; }
        }

        bool ISocketLoggerConfig.LogAuthenticatedSsl
        {
            get { return true; }
        }

        bool ISocketLoggerConfig.LogConnectException
        {
            get { return true; }
        }

        /// <summary>
        /// Serialization layer: every switch from here to the end of the class is off, including
        /// decompression, JSON and bundle events.
        /// </summary>
        bool ISerialLoggerConfig.LogDecompressingBytes
        {
            get { return false; }
        }

        bool ISerialLoggerConfig.LogDecompressedBytes
        {
            get { return false; }
        }

        bool ISerialLoggerConfig.LogDeserializingJson
        {
            get { return false; }
        }

        /// <summary>
        /// Returns false even though the raw-layer member with the same name returns true.
        /// </summary>
        bool ISerialLoggerConfig.LogReadingMessage
        {
            get { return false; }
        }

        bool ISerialLoggerConfig.LogReadMessage
        {
            get { return false; }
        }

        bool ISerialLoggerConfig.LogReadUnparseableMessage
        {
            get { return false; }
        }

        bool ISerialLoggerConfig.LogWritingMessage
        {
            get { return false; }
        }

        bool ISerialLoggerConfig.LogWroteMessage
        {
            get { return false; }
        }

        bool ISerialLoggerConfig.LogSerializedJson
        {
            get { return false; }
        }

        bool ISerialLoggerConfig.LogOpeningBundle
        {
            get { return false; }
        }

        bool ISerialLoggerConfig.LogEndOfBundle
        {
            get { return false; }
        }

        bool ISerialLoggerConfig.LogUnpackingBundleMessage
        {
            get { return false; }
        }
    }
}
