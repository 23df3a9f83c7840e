/*
 * Carries a driver id and two event ids for an unassignment. The overrides move all three as Int32
 * values in declaration order, and the default constructor sets each to 0.
 */
using System;
using LanveRix.RPC;

namespace External.SelviDex.Messages
{
    /// <summary>
    /// Three Int32 values: DriverID, EventID, MeldenixEventID.
    /// </summary>
    [RPCID(412)]
    public class UnassignEvent: RPCMessage
    {
        #region Construction
            
        public UnassignEvent()
        {
            DriverID = 0;
            EventID = 0;
            MeldenixEventID = 0;
        }

        /// <summary>
        /// AMeldenixID fills MeldenixEventID, the third field on the wire.
        /// </summary>
        public UnassignEvent(int ADriverID, int AEventID, int AMeldenixID)
		{
            DriverID = ADriverID;
            EventID = AEventID;
            MeldenixEventID = AMeldenixID;
        }

        #endregion

        #region Public Properties

        public int DriverID { get; set; }

        public int EventID { get; set; }

        public int MeldenixEventID { get; set; }

        #endregion

        #region RPCMessage Overrides

        /// <summary>
        /// This must mirror WriteData exactly: swapping EventID and MeldenixEventID here would
        /// exchange the two values with no error, since both are Int32.
        /// </summary>
        public override void ReadData(RPCReader r)
        {
            DriverID = r.ReadInt32();
            EventID = r.ReadInt32();
            MeldenixEventID = r.ReadInt32();
        }

        public override void WriteData(RPCWriter w)
        {
            w.Write(DriverID);
            w.Write(EventID);
            w.Write(MeldenixEventID);
        }

        #endregion
    }
}
