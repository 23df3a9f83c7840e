/*
 * Carries one user id as a single Int32, and the sealed overrides fix that layout.
 */
using System;

namespace LanveRix.External.SelviDex.Messages
{
    using LanveRix.RPC;

    [RPCID(401)]
    public class RPCUserID : RPCMessage
    {

        public RPCUserID()
        {
            // A blank message has -1; ReadData replaces it with the received id.
            FUserID = -1;
        }

        public RPCUserID(int AUserID)
        {
            FUserID = AUserID;
        }

        private int FUserID;

        #region RPCMessage Overrides

        public sealed override void ReadData(RPCReader r)
        {
            FUserID = r.ReadInt32();
        }

        public sealed override void WriteData(RPCWriter w)
        {
            w.Write(FUserID);
        }

        #endregion

        public int UserID
        {
            get { return FUserID; }
            set { FUserID = value; }
        }
    }
}
