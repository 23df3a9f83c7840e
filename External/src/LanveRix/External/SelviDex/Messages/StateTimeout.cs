/*
 * A state-timeout message whose payload is exactly CommonMessage's. It defines no ReadData or
 * WriteData of its own, and it uses global:: to reach the External namespace from inside
 * LanveRix.External.
 */
using System;

namespace LanveRix.External.SelviDex.Messages
{
    using LanveRix.RPC;
    using global::External.SelviDex.Messages;

    [RPCID(404)]
    public class StateTimeout : CommonMessage
    {
        public StateTimeout() : base() { }

        public StateTimeout(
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

        //inherited - do not change!

        #endregion

		#region Public Methods

		public StateTimeout Copy()
		{
			// Shallow copy: the value fields are duplicated and the strings are shared.
			return (StateTimeout)this.MemberwiseClone();
		}

		#endregion
    }
}
