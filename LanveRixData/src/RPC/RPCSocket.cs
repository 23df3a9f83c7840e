using System;
using System.Net.Sockets;
using System.Threading;

namespace LanveRix.RPC
{
    /// <summary>
    /// A TCP socket that sends and receives RPC messages.
    /// </summary>
    public class RPCSocket : Socket
    {
        public RPCSocket()
            : base(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp)
        {
        }

        /// <summary>
        /// Raised on the receiving thread for each message that arrives.
        /// </summary>
        public event Action<Socket, RPCMessage> GotMessage;

        /// <summary>
        /// Raised once when the connection ends or a read fails.
        /// </summary>
        public event Action<Socket> LostClient;

        /// <summary>
        /// Starts reading messages from the socket on a background thread.
        /// </summary>
        public void BeginReceive(Socket ASource)
        {
            Thread reader = new Thread(() =>
            {
                try
                {
                    RPCMessage message;
                    while ((message = RPCManager.Receive(ASource)) != null)
                        if (GotMessage != null)
                            GotMessage(ASource, message);
                }
                catch (Exception)
                {
                }
                if (LostClient != null)
                    LostClient(ASource);
            });
            reader.IsBackground = true;
            reader.Name = "RPCSocket_Receive";
            reader.Start();
        }

        /// <summary>
        /// Sends one message; throws when the socket cannot send it.
        /// </summary>
        public void Send(RPCMessage AMessage)
        {
            Send(RPCManager.Pack(AMessage));
        }
    }
}
