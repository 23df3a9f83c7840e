using System;
using System.IO;
using System.Text;

namespace LanveRix.RPC
{
    /// <summary>
    /// Reads the values an RPCWriter wrote, in the same order.
    /// </summary>
    public class RPCReader : BinaryReader
    {
        public RPCReader(Stream AInput)
            : base(AInput, Encoding.UTF8)
        {
        }

        public DateTime ReadDateTime()
        {
            return DateTime.FromBinary(ReadInt64());
        }
    }

    /// <summary>
    /// Writes message fields in little-endian binary; strings are length-prefixed UTF-8.
    /// </summary>
    public class RPCWriter : BinaryWriter
    {
        public RPCWriter(Stream AOutput)
            : base(AOutput, Encoding.UTF8)
        {
        }

        public void Write(DateTime AValue)
        {
            Write(AValue.ToBinary());
        }
    }
}
