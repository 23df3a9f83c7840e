/*
 * Signals that the state list changed and carries nothing. Both overrides are empty because the
 * message type is the whole notice.
 */
using System;
using LanveRix.RPC;

namespace External.SelviDex.Messages
{
    [RPCID(410)]
    public class StateListChanged : RPCMessage
    {
        #region Construction

        public StateListChanged()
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
