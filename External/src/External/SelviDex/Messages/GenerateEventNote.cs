/*
 * Asks for an event note of a given kind about a driver, a user and an event. The constructors
 * fill the four properties, and the sealed overrides move them as Int32 values.
 */
using System;
using LanveRix.RPC;

namespace External.SelviDex.Messages
{
    /// <summary>
    /// Four Int32 values: Type, MeldenixUserId, DriverId, MeldenixEventId. The sealed overrides fix this
    /// order.
    /// </summary>
    [RPCID(416)]
    public class GenerateEventNote : RPCMessage
    {
        #region Nested Types

        /// <summary>
        /// The explicit numbers fix what is sent, because Type is written as its Int32 value.
        /// </summary>
        public enum NoteType
        {
            CancelEvent = 0,
            CancelPendingEvent = 1,
            FinishEventEarly = 2
        }

        #endregion

        #region Construction

        /// <summary>
        /// Type is not set here, so it stays at the enum default 0, which is CancelEvent.
        /// </summary>
        public GenerateEventNote()
        {
            MeldenixEventId = 0;
            DriverId = 0;
            MeldenixUserId = 0;
            
        }

        /// <summary>
        /// The parameter order matches the wire order: type, user, driver, event.
        /// </summary>
        public GenerateEventNote(
            NoteType AType,
            int AMeldenixUserId,
            int ADriverId,
            int AMeldenixEventId)
        {
            Type = AType;
            MeldenixEventId = AMeldenixEventId;
            DriverId = ADriverId;
            MeldenixUserId = AMeldenixUserId;
        }

        #endregion

        #region Public Properties

        public NoteType Type { get; set; }

        public int MeldenixUserId { get; set; }

        public int DriverId { get; set; }

        public int MeldenixEventId { get; set; }

        #endregion

        #region RPCMessage Overrides

        public sealed override void ReadData(RPCReader r)
        {
            // A received number is cast back to the enum; for example, 2 becomes FinishEventEarly.
            Type = (NoteType)r.ReadInt32();
            MeldenixUserId = r.ReadInt32();
            DriverId = r.ReadInt32();
            MeldenixEventId = r.ReadInt32();
        }

        public sealed override void WriteData(RPCWriter w)
        {
            w.Write((int)Type);
            w.Write(MeldenixUserId);
            w.Write(DriverId);
            w.Write(MeldenixEventId);
        }

        #endregion 
    }
}
