/*
 * Confirms or declines finishing a state, with an optional note id. It extends CommonMessage,
 * which it reaches through global:: because inside LanveRix.External the name External resolves to
 * LanveRix.External. It appends DoFinish as a bool and NoteId as an Int32 after the base fields.
 */
using System;

namespace LanveRix.External.SelviDex.Messages
{
    using LanveRix.RPC;
    using global::External.SelviDex.Messages;

    [RPCID(403)]
    public class RPCConfirmFinish : CommonMessage
    {
        private bool FDoFinish;
        private int FNoteId;

        /// <summary>
        /// FNoteId is not set here and keeps the field default 0.
        /// </summary>
        public RPCConfirmFinish() : base()
        {
            FDoFinish = false;
        }

        public RPCConfirmFinish(
            int AStateId,
            string AStateName,
            string AStateText,
            string ADriverName,
            int ADriverID,
            bool AFinish
            ) : 
            base(
            AStateId,
            ADriverID,
            ADriverName,
            AStateName,
            AStateText
            )
        {
            FDoFinish = AFinish;
            // NoteId starts at 0; the seven-argument constructor chains here and then overwrites
            // it.
            FNoteId = 0;
        }

        public RPCConfirmFinish(
            int AStateId,
            string AStateName,
            string AStateText,
            string ADriverName,
            int ADriverID,
            bool AFinish,
            int ANoteId
            ) :
            this(
            AStateId,
            AStateName,
            AStateText,
            ADriverName,
            ADriverID,
            AFinish
            ) 
        {
            FNoteId = ANoteId;
        }

        #region RPCMessage Overrides

        public sealed override void ReadData(RPCReader r)
        {
            base.ReadData(r);
            // Both extra fields follow the base fields, in the same order WriteData writes them.
            FDoFinish = r.ReadBoolean();
            FNoteId = r.ReadInt32();
        }

        public sealed override void WriteData(RPCWriter w)
        {
              base.WriteData(w);
              w.Write(FDoFinish);
              w.Write(FNoteId);
        }
        #endregion
        public bool DoFinish
        {
            get { return FDoFinish; }
            set { FDoFinish = value; }
        }

        public int NoteId
        {
            get { return FNoteId; }
            set { FNoteId = value; }
        }
    }
}
