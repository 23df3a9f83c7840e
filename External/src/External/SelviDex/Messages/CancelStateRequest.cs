/*
 * A state-cancellation message that carries only the CommonMessage payload. Both overrides just
 * call the base, and sealing them stops subclasses from adding fields to this layout.
 */
using System;
using LanveRix.RPC;

namespace External.SelviDex.Messages
{
    [RPCID(411)]
    public class CancelStateRequest : CommonMessage
    {
        public CancelStateRequest() : base() { }

        /// <summary>
        /// The parameter order differs from the base constructor's, so the arguments are reordered
        /// into StateID, DriverID, DriverName, StateName, StateText.
        /// </summary>
        public CancelStateRequest(
            int AStateId,
            string AStateName,
            string AStateText,
            string ADriverName,
            int ADriverID
            ) :
            base(
            AStateId,
            ADriverID,
            ADriverName,
            AStateName,
            AStateText
            ) { }

#region RPCMessage Overrides

        public sealed override void ReadData(RPCReader r)
        {
            base.ReadData(r);
        }

        public sealed override void WriteData(RPCWriter w)
        {
            base.WriteData(w);
        }

#endregion
    }
}
