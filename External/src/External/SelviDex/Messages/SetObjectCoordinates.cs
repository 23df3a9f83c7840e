/*
 * Carries a driver id and an event id as two Int32 values, DriverID first. Both are 0 unless they
 * are set.
 */
using System;
using LanveRix.RPC;

namespace External.SelviDex.Messages
{
    [RPCID(417)]
    public class SetObjectCoordinates: RPCMessage
    {
        #region Construction
            
        public SetObjectCoordinates()
        {
            DriverID = 0;
            EventID = 0;
        }

        public SetObjectCoordinates(int ADriverID, int AEventID)
		{
            DriverID = ADriverID;
            EventID = AEventID;
        }

        #endregion

        #region Public Properties

        public int DriverID { get; set; }

        public int EventID { get; set; }

        #endregion

        #region RPCMessage Overrides

        /// <summary>
        /// Reads in the order WriteData writes: DriverID, then EventID.
        /// </summary>
        public override void ReadData(RPCReader r)
        {
            DriverID = r.ReadInt32();
            EventID = r.ReadInt32();
        }

        public override void WriteData(RPCWriter w)
        {
            w.Write(DriverID);
            w.Write(EventID);
        }

        #endregion
    }
}
