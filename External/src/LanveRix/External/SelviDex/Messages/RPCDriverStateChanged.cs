/*
 * Reports a driver id, a state id and a driver name, sent in that order as two Int32 values and a
 * string. The sealed overrides keep that layout fixed for subclasses.
 */
using System;
using LanveRix.RPC;


namespace LanveRix.External.SelviDex.Messages
{
    [RPCID(402)]
    public class RPCDriverStateChanged : RPCMessage
    {
        public RPCDriverStateChanged()
        {
            // A blank message has -1 for both ids and an empty name; ReadData replaces all three.
            FDriverID = -1;
            FStateID = -1;
            FDriverName = "";
        }

        public RPCDriverStateChanged(int ADriverID, int AStateID, string ADriverName)
        {
            FDriverID = ADriverID;
            FStateID = AStateID;
            FDriverName = ADriverName;
        }

        private int FDriverID;
        private int FStateID;
        private string FDriverName;

        #region RPCMessage Overrides

        public sealed override void ReadData(RPCReader r)
        {
            // The order matches WriteData: driver id before state id.
            FDriverID = r.ReadInt32();
            FStateID = r.ReadInt32();
            FDriverName = r.ReadString();
        }

        public sealed override void WriteData(RPCWriter w)
        {
            w.Write(FDriverID);
            w.Write(FStateID);
            w.Write(FDriverName);
        }
        #endregion

        /// <summary>
        /// The properties wrap the same fields the overrides send, so setting them changes what
        /// WriteData writes.
        /// </summary>
        public int DriverID
        {
            get { return FDriverID; }
            set { FDriverID = value; }
        }

        public int StateID
        {
            get { return FStateID; }
            set { FStateID = value; }
        }

        public string DriverName
        {
            get { return FDriverName; }
            set { FDriverName = value; }
        }

    }
}
