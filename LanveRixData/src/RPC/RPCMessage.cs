using System;

namespace LanveRix.RPC
{
    /// <summary>
    /// A value that writes itself to and reads itself from an RPC stream.
    /// </summary>
    public interface IRPC
    {
        void WriteData(RPCWriter w);
        void ReadData(RPCReader r);
    }

    /// <summary>
    /// A message that travels through an RPCSocket. Each concrete message carries an RPCIDAttribute
    /// and a parameterless constructor, so the receiver can make a fresh instance of it.
    /// </summary>
    public abstract class RPCMessage : IRPC
    {
        public abstract void WriteData(RPCWriter w);
        public abstract void ReadData(RPCReader r);
    }

    /// <summary>
    /// The id a message class is known by on the wire.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class RPCIDAttribute : Attribute
    {
        public RPCIDAttribute(UInt16 AID)
        {
            ID = AID;
        }

        public UInt16 ID { get; private set; }
    }
}
