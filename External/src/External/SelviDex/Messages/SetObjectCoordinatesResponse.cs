/*
 * Returns a latitude, a longitude and an object name together with a result code, laid out as two
 * doubles, a string and an Int32.
 */
using System;
using LanveRix.RPC;

namespace External.SelviDex.Messages
{
    [RPCID(418)]
    public class SetObjectCoordinatesResponse: RPCMessage
    {
        #region Construction
            
        public SetObjectCoordinatesResponse()
        {
            Latitude = 0;
            Longitude = 0;
            // An empty name rather than null gives the string a defined value before it is
            // written.
            ObjectName = string.Empty;
            // The default result is FailedError rather than the zero member Success, so a response
            // nobody filled in does not report success.
            Result = SetObjectCoordinateResult.FailedError;
        }

        public SetObjectCoordinatesResponse(
            double ALatitude,
            double ALongitude,
            string AObjectName,
            SetObjectCoordinateResult AResult)
		{
            Latitude = ALatitude;
            Longitude = ALongitude;
            ObjectName = AObjectName;
            Result = AResult;
        }

        #endregion

        #region Public Properties

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public string ObjectName { get; set; }

        public SetObjectCoordinateResult Result { get; set; }

        #endregion

        #region RPCMessage Overrides

        public override void ReadData(RPCReader r)
        {
            Latitude = r.ReadDouble();
            Longitude = r.ReadDouble();
            ObjectName = r.ReadString();
            // The result is read last, after the string, to match WriteData.
            Result = (SetObjectCoordinateResult)r.ReadInt32();
        }

        public override void WriteData(RPCWriter w)
        {
            w.Write(Latitude);
            w.Write(Longitude);
            w.Write(ObjectName);
            w.Write((int)Result);
        }

        #endregion
    }
}
