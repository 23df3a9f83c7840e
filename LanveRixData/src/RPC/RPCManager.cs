using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Reflection;

namespace LanveRix.RPC
{
    /// <summary>
    /// Knows every message class by its RPC id and frames messages for the wire: the UInt16 id,
    /// the Int32 payload length, then the payload.
    /// </summary>
    public static class RPCManager
    {
        private static readonly object FLock = new object();
        private static readonly Dictionary<UInt16, Type> FTypes = new Dictionary<UInt16, Type>();
        private static readonly Dictionary<Type, UInt16> FIds = new Dictionary<Type, UInt16>();

        /// <summary>
        /// Registers every RPCMessage subclass of the assembly that carries an RPCIDAttribute.
        /// Registering the same assembly again changes nothing.
        /// </summary>
        public static void Reflect(Assembly AAssembly)
        {
            lock (FLock)
                foreach (Type type in AAssembly.GetTypes())
                {
                    RPCIDAttribute id = (RPCIDAttribute)Attribute.GetCustomAttribute(type, typeof(RPCIDAttribute), false);
                    if ((id == null) || type.IsAbstract || !typeof(RPCMessage).IsAssignableFrom(type))
                        continue;
                    FTypes[id.ID] = type;
                    FIds[type] = id.ID;
                }
        }

        /// <summary>
        /// The message as one frame, its id taken from its runtime type.
        /// </summary>
        public static byte[] Pack(RPCMessage AMessage)
        {
            UInt16 id;
            lock (FLock)
                if (!FIds.TryGetValue(AMessage.GetType(), out id))
                    throw new InvalidOperationException("Message type is not registered: " + AMessage.GetType().FullName);

            MemoryStream payload = new MemoryStream();
            using (RPCWriter w = new RPCWriter(payload))
                AMessage.WriteData(w);
            byte[] data = payload.ToArray();

            MemoryStream frame = new MemoryStream();
            using (RPCWriter w = new RPCWriter(frame))
            {
                w.Write(id);
                w.Write(data.Length);
                w.Write(data, 0, data.Length);
            }
            return frame.ToArray();
        }

        /// <summary>
        /// Reads one frame from the socket and makes a fresh instance of its registered type.
        /// Returns null when the peer has closed the connection. A frame of an unknown id is
        /// skipped.
        /// </summary>
        public static RPCMessage Receive(Socket ASource)
        {
            while (true)
            {
                byte[] header = ReadExactly(ASource, 6);
                if (header == null) return null;
                UInt16 id = BitConverter.ToUInt16(header, 0);
                byte[] data = ReadExactly(ASource, BitConverter.ToInt32(header, 2));
                if (data == null) return null;

                Type type;
                lock (FLock)
                    if (!FTypes.TryGetValue(id, out type))
                        continue;

                RPCMessage message = (RPCMessage)Activator.CreateInstance(type);
                using (RPCReader r = new RPCReader(new MemoryStream(data)))
                    message.ReadData(r);
                return message;
            }
        }

        private static byte[] ReadExactly(Socket ASource, int ACount)
        {
            byte[] buffer = new byte[ACount];
            int done = 0;
            while (done < ACount)
            {
                int read = ASource.Receive(buffer, done, ACount - done, SocketFlags.None);
                if (read == 0) return null;
                done += read;
            }
            return buffer;
        }
    }
}
