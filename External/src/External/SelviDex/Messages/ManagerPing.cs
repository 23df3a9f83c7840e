/*
 * A ping that holds one timestamp, sent as a single DateTime.
 */
using System;
using LanveRix.RPC;

namespace External.SelviDex.Messages
{
    [RPCID(400)]
    public class ManagerPing : RPCMessage
    {
        #region Data Members

        private DateTime FPingTime;

        #endregion

        #region Construction

        public ManagerPing()
        {
            // A new ping is stamped with local time; ReadData replaces it with the sender's value.
            FPingTime = DateTime.Now;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Reads and writes the same field that the overrides send.
        /// </summary>
        public DateTime Time 
        {
            get { return FPingTime; }
            set { FPingTime = value; }
        }

        #endregion

        #region RPCMessage Overrides

        public sealed override void ReadData(RPCReader r)
        {
            FPingTime = r.ReadDateTime();
        }

        public sealed override void WriteData(RPCWriter w)
        {
            w.Write(FPingTime);
        }

        #endregion
    }
}
