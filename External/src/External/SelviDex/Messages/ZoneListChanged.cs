/*
 * Signals that the zone list changed. No payload is carried, so the message type is the notice and
 * both overrides read and write nothing.
 */
using System;
using LanveRix.RPC;

namespace External.SelviDex.Messages
{
    [RPCID(413)]
    public class ZoneListChanged : RPCMessage
    {
        #region Construction

        public ZoneListChanged()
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
