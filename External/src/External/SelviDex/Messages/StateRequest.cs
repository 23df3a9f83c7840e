/*
 * A state-change request made of the CommonMessage fields followed by NewStateID as a final Int32.
 * It can be shallow-copied with Copy.
 */
using System;
using LanveRix.RPC;

namespace External.SelviDex.Messages
{
    [RPCID(405)]
    public class StateRequest : CommonMessage
    {
        #region Construction

        /// <summary>
        /// NewStateID stays at 0 here.
        /// </summary>
        public StateRequest()
            : base()
        {
        }

        public StateRequest(
            int AStateId,
            string AStateName,
            string AStateText,
            string ADriverName,
            int ADriverID,
            int ANewStateID
            ) :
            base(
            AStateId,
            ADriverID,
            ADriverName,
            AStateName,
            AStateText
            )
        {
           FNewStateID = ANewStateID;
        }

        #endregion
       
        #region Data Members

        private int FNewStateID;

        #endregion 

		#region Public Methods

		/// <summary>
		/// MemberwiseClone makes a shallow copy: the ids are copied, and the new message shares the
		/// same string references.
		/// </summary>
		public StateRequest Copy()
		{
			return (StateRequest)this.MemberwiseClone();
		}

		#endregion
		
        #region Public Properties

        public int NewStateID
        {
            get { return FNewStateID; }
            set { FNewStateID = value; }
        }

        #endregion


        #region RPCMessage Overrides

        public override void ReadData(RPCReader r)
        {
            base.ReadData(r);
            // NewStateID is read after the base fields because WriteData appends it after them.
            FNewStateID = r.ReadInt32();
        }

        public override void WriteData(RPCWriter w)
        {
            base.WriteData(w);
            w.Write(FNewStateID);
        }

        #endregion
    }
}
