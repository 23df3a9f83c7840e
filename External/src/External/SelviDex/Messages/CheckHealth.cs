/*
 * A health-check message with no payload: only its type is carried, so both overrides read and
 * write nothing.
 */
using System;
using LanveRix.RPC;

namespace External.SelviDex.Messages
{
    [RPCID(419)]
    public class CheckHealth : RPCMessage
    {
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
