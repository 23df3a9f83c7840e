/*
 * Base payload for state-related messages: a state id, a driver id and name, and a state name and
 * text. StateRequest, CancelStateRequest, RPCConfirmFinish and StateTimeout call base.ReadData and
 * base.WriteData before their own fields, or inherit them, so these five values come first in
 * their layouts.
 */
using LanveRix.RPC;

namespace External.SelviDex.Messages
{
    public class CommonMessage : RPCMessage
    {
        #region Construction

        public CommonMessage(
            int AStateID,
            int ADriverID,
            string ADriverName,
            string AStateName,
            string AStateText)
        {
            StateID = AStateID;
            StateName = AStateName;
            StateText = AStateText;
            DriverID = ADriverID;
            DriverName = ADriverName;
        }

        /// <summary>
        /// Empty strings rather than null give the string properties a defined starting value.
        /// </summary>
        public CommonMessage()
        {
            StateID = 0;
            StateName = "";
            StateText = "";
            DriverID = 0;
            DriverName = "";
         }

        #endregion

        #region Public properties

        public int StateID { get; set; }

        public int DriverID { get; set; }

        public string DriverName { get; set; }

        public string StateName { get; set; }

        public string StateText { get; set; }

        #endregion

        #region RPCMessage Overrides

        /// <summary>
        /// The order here must match WriteData: Int32, Int32, then three strings.
        /// </summary>
        public override void ReadData(RPCReader r)
        {
            StateID = r.ReadInt32();
            DriverID = r.ReadInt32();
            DriverName = r.ReadString();
            StateName = r.ReadString();
            StateText = r.ReadString();
        }

        public override void WriteData(RPCWriter w)
        {
            w.Write(StateID);
            w.Write(DriverID);
            w.Write(DriverName);
            w.Write(StateName);
            w.Write(StateText);
            
        }

        #endregion
    }
}
