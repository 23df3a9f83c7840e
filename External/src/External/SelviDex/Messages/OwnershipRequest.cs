/*
 * Requests or reports ownership of a driver for a pending event operation. The wire order differs
 * from the property and constructor order: DriverID, then PendingOperation as a byte, then
 * OwnershipAllowed, then RequestType as a byte, then DriverStateId.
 */
using System;
using LanveRix.RPC;
namespace External.SelviDex.Messages
{
    [RPCID(407)]
    public class OwnershipRequest : RPCMessage
    {
        #region Construction

        public OwnershipRequest()
        {
            DriverID = 0;
            OwnershipAllowed = false;
            // Both enum defaults are their zero members, so a blank request reads as acquiring for
            // an assignment.
            PendingOperation = Operation.EventAssignment;
            RequestType = OwneshipType.Acquire;
            DriverStateId = 0;
        }

        public OwnershipRequest(
            int ADriverID,
            bool AAllowed,
            Operation AOperation,
            OwneshipType AType,
            int ADriverState)
        {
            DriverID = ADriverID;
            OwnershipAllowed = AAllowed;
            PendingOperation = AOperation;
            RequestType = AType;
            DriverStateId = ADriverState;
        }

        #endregion

        #region Public Properties

        public int DriverID { get; set; }

        public bool OwnershipAllowed { get; set; }

        public Operation PendingOperation { get; set; }

        public OwneshipType RequestType { get; set; }

        public int DriverStateId { get; set; }

        #endregion

        #region RPCMessage Overrides

        public override void ReadData(RPCReader r)
        {
            DriverID = r.ReadInt32();
            PendingOperation = (Operation)r.ReadByte();
            // Here the flag comes after the operation byte, unlike in the constructor order;
            // moving it would shift how every later field is read.
            OwnershipAllowed = r.ReadBoolean();
            RequestType = (OwneshipType)r.ReadByte();
            DriverStateId = r.ReadInt32();
        }

        public override void WriteData(RPCWriter w)
        {
            w.Write(DriverID);
            w.Write((byte)PendingOperation);
            w.Write(OwnershipAllowed);
            // OwneshipType is int-backed but is sent as one byte, which holds both of its members.
            w.Write((byte)RequestType);
            w.Write(DriverStateId);
        }

        #endregion
    }
}
