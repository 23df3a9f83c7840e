/*
 * Signals that the note list changed. It carries no data, so the message type alone is the notice
 * and both overrides are empty.
 */
using System;
using LanveRix.RPC;

namespace External.SelviDex.Messages
{
    [RPCID(414)]
    public class NoteListChanged : RPCMessage
    {
        #region Construction

        public NoteListChanged()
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
