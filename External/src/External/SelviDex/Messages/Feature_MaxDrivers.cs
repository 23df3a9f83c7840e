/*
 * Carries a driver limit and a list of driver ids, laid out as Max, then a count, then that many
 * Int32 ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanveRix.RPC;

namespace External.SelviDex.Messages
{
    [RPCID(415)]
    public class Feature_MaxDrivers : RPCMessage
    {
        #region Construction

        public Feature_MaxDrivers()
        {
            Max = 0;
            Drivers = new List<int>();
        }

        public Feature_MaxDrivers(int AMax)
        {
            Max = AMax;
            Drivers = new List<int>();
        }

        #endregion

        #region Public Properties

        public List<int> Drivers { get; set; }

        public int Max { get; set; }

        /// <summary>
        /// Set only by ReadData from the received count; AddDriver and WriteData do not touch it.
        /// </summary>
        public int Count { get; internal set; }

        #endregion

        #region Public Methods

        public void AddDriver(int ADriver)
        {
            Drivers.Add(ADriver);
        }

        #endregion

        #region RPCMessage Overrides

        public override void ReadData(RPCReader r)
        {
            Max = r.ReadInt32();
            // The count read here bounds the loop, and each id read is appended to Drivers.
            Count = r.ReadInt32();
            for (int i = 0; i < Count; i++)
            {
                Drivers.Add(r.ReadInt32());
            }
        }

        public override void WriteData(RPCWriter w)
        {
            w.Write(Max);
            // The count written is the list's length, not the Count property. For example, Max 10
            // with Drivers [5, 9] writes 10, 2, 5, 9.
            w.Write(Drivers.Count);
            foreach (int d in Drivers)
            {
                w.Write(d);
            }
        }

        #endregion
    }
}
