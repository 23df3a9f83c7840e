/*
 * Signals that the driver list changed without carrying the list. The message type is the whole
 * payload, so nothing is read or written.
 */
using System;
using LanveRix.RPC;

namespace External.SelviDex.Messages
{
    [RPCID(409)]
    public class DriverListChanged : RPCMessage
    {
        #region Construction

        public DriverListChanged()
        {
        }

        #endregion

        #region RPCMessage Overrides

        public override void ReadData(RPCReader r)
        {
            // No data
        }

        public override void WriteData(RPCWriter w)
        {
            // No data
        }

        #endregion
    }
}
