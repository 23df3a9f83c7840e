/*
 * Reports a driver's new GPS fix, with the location optional on the wire. WriteData sends a
 * presence flag and, only when NewLocation is set, seven location fields. ReadData builds a
 * Location only when the flag was true and otherwise leaves NewLocation as it was.
 */
using System;
using LanveRix.RPC;
using LanveRix.Data;

namespace External.SelviDex.Messages
{
    [RPCID(406)]
    public class DriverGPSChanged : RPCMessage
    {
        #region Construction

        public DriverGPSChanged()
        {
            DriverID = 0;
            DriverName = "";
            // Null means no location; WriteData then sends just false after the name.
            NewLocation = null;
        }

        public DriverGPSChanged(
            int ADriverID,
            string ADriverName,
            Location ALocation
            )
        {
            DriverID = ADriverID;
            DriverName = ADriverName;
            NewLocation = ALocation;
        }

        #endregion

        #region Public Properties

        public int DriverID { get; set; }

        public string DriverName { get; set; }

        public Location NewLocation { get; set; }

        #endregion

        #region RPCMessage Overrides

        public override void ReadData(RPCReader r)
        {
            DriverID = r.ReadInt32();
            DriverName = r.ReadString();
            // With a false flag nothing follows the name, so no location fields are read.
            bool HasLocation = r.ReadBoolean();
            if (HasLocation)
            {
                NewLocation = new Location();
                NewLocation.TimeStamp = r.ReadDateTime();
                NewLocation.Latitude = r.ReadDouble();
                NewLocation.Longitude = r.ReadDouble();
                NewLocation.Heading = r.ReadSingle();
                NewLocation.Speed = r.ReadSingle();
                NewLocation.Altitude = r.ReadSingle();
                // Quality travels as one byte, so the SignalQuality value is cast back from it.
                NewLocation.Quality = (SignalQuality)r.ReadByte();
            }
        }

        public override void WriteData(RPCWriter w)
        {
            w.Write(DriverID);
            w.Write(DriverName);
            // The flag keeps reader and writer aligned: a message with no location is an Int32, a
            // string and a single false.
            w.Write(NewLocation != null);
            if (NewLocation != null)
            {
                w.Write(NewLocation.TimeStamp);
                w.Write(NewLocation.Latitude);
                w.Write(NewLocation.Longitude);
                w.Write(NewLocation.Heading);
                w.Write(NewLocation.Speed);
                w.Write(NewLocation.Altitude);
                w.Write((byte)NewLocation.Quality);
            }
        }

        #endregion
    }
}
