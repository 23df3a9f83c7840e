/*
 * Carries an event assignment for a driver and its outcome as an RPC message. The same type serves
 * both directions: the two-id constructor leaves Result at None, and the copy constructor takes
 * the ids from a received message and adds a result, so a reply echoes the ids it was asked about.
 */
using System;
using LanveRix.RPC;


namespace External.SelviDex.Messages
{
    /// <summary>
    /// Wire layout is three Int32 values: DriverId, MeldenixEventId, then Result as its int value.
    /// ReadData and WriteData must keep the same order.
    /// </summary>
    [RPCID(408)]
    public class AssignEvent : RPCMessage
    {
        #region Construction

        public AssignEvent()
        {
            DriverId = 0;
            MeldenixEventId = 0;
            Result = AssignmentResult.None;
        }

        public AssignEvent(int ADriverId, int AMeldenixEventId)
        {
            DriverId = ADriverId;
            MeldenixEventId = AMeldenixEventId;
            Result = AssignmentResult.None;
        }

        public AssignEvent(int ADriverID, int AMeldenixEventId, AssignmentResult AResult)
        {
            DriverId = ADriverID;
            MeldenixEventId = AMeldenixEventId;
            Result = AResult;
        }

        /// <summary>
        /// Copies only the two ids from ASource; the source's own Result is discarded in favour of
        /// AResult.
        /// </summary>
        public AssignEvent(AssignEvent ASource, AssignmentResult AResult)
        {
            DriverId = ASource.DriverId;
            MeldenixEventId = ASource.MeldenixEventId;
            Result = AResult;
        }

        #endregion

        #region Public Properties

        public int DriverId { get; set; }

        public int MeldenixEventId { get; set; }

        public AssignmentResult Result { get; set; }

        #endregion

        #region RPCMessage Overrides

        public override void ReadData(RPCReader r)
        {
            DriverId = r.ReadInt32();
            MeldenixEventId = r.ReadInt32();
            Result = (AssignmentResult)r.ReadInt32();
        }

        public override void WriteData(RPCWriter w)
        {
            w.Write(DriverId);
            w.Write(MeldenixEventId);
            // Writes the enum's underlying number, for example AssignedAsQueue as 3.
            w.Write((int)Result);
        }

        #endregion
    }
}
