/*
 * Defines the plain data records that travel over the RPC layer. Each IRPC type writes its fields
 * to an RPCWriter and reads them back from an RPCReader in exactly the same order, so a change to
 * one method must be mirrored in its partner. Optional strings and nested objects are preceded by
 * a boolean presence flag, and collections and byte blocks by a count. Entity nests a Location and
 * State nests a Colour through those types' own methods. ReadData fills the existing instance in
 * place, so fields whose flag is false keep whatever value they already had.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LanveRix.RPC;

namespace LanveRix.Data
{
    public enum CrewActivity : byte { None, Confirmation, Moving, InPlace, Ending }
    public enum SignalQuality : byte { None, Low, High }
    /// <summary>
    /// Single bits can be combined, and the group values let callers test several bits at once,
    /// e.g. (s &amp; ConnectionSounds) != 0. EventLate (0x0080) is not part of EventSounds.
    /// </summary>
    [Flags] public enum EventSound : uint
    {
        None = 0x0000,
        NewEvent = 0x0001, EventWait = 0x0002, EventRejected = 0x0004, EventLate = 0x0080,
        EventSounds = NewEvent | EventWait | EventRejected,
        Connected = 0x0008, ConnectionLost = 0x0010, ConnectionSounds = Connected | ConnectionLost,
        LoginSuccess = 0x0020, LoginFailure = 0x0040
    }

    public struct Colour : IRPC
    {
        /// <summary>
        /// All four bytes are zero, so Empty is fully transparent, unlike colours built with the
        /// three-argument constructor.
        /// </summary>
        public static readonly Colour Empty = new Colour(0, 0, 0, 0);

        public byte Red;
        public byte Green;
        public byte Blue;
        public byte Alpha;

        /// <summary>
        /// Delegates with alpha 0xff, so colours made this way are fully opaque.
        /// </summary>
        public Colour(byte red, byte green, byte blue)
            : this(red, green, blue, 0xff)
        { }

        public Colour(byte red, byte green, byte blue, byte alpha)
        {
            this.Red = red; this.Green = green; this.Blue = blue; this.Alpha = alpha;
        }

        /// <summary>
        /// Four bytes in red, green, blue, alpha order, which ReadData consumes in the same order.
        /// </summary>
        public void WriteData(RPCWriter w)
        {
            w.Write(Red); w.Write(Green); w.Write(Blue); w.Write(Alpha);
        }

        public void ReadData(RPCReader r)
        {
            Red = r.ReadByte(); Green = r.ReadByte(); Blue = r.ReadByte(); Alpha = r.ReadByte();
        }
    }

    public class Crew : IRPC
    {
        public string Name;

        /// <summary>
        /// Null and empty names both encode as a single false flag, so "" arrives as null on a
        /// fresh instance.
        /// </summary>
        public void WriteData(RPCWriter w)
        {
            bool hasname = !String.IsNullOrEmpty(Name);
            w.Write(hasname);
            if (  hasname  ) w.Write(Name);
        }

        /// <summary>
        /// When the flag is false, Name is left untouched, so a reused instance keeps its previous
        /// name.
        /// </summary>
        public void ReadData(RPCReader r)
        {
            bool hasname = r.ReadBoolean();
            if (  hasname  ) Name = r.ReadString();
        }

        public override string ToString() { return String.Format("Crew {0}", Name); }
    }

    public class Entity : IRPC
    {
        public int ID;
        public string ObjectID;
        public string Type;
        public string Name;
        public string Address;
        public string City;
        /// <summary>
        /// Created only in the parameterless constructor, which every other constructor reaches
        /// through chaining, so Times is never null.
        /// </summary>
        public readonly Dictionary<CrewActivity, TimeSpan> Times;
        public Location Location;
        public int EventDbId;
        public string Notes;

        public Entity()
        {
            Times = new Dictionary<CrewActivity, TimeSpan>();
        }

        /// <summary>
        /// Chains with a null location, so WriteData sends a false location flag for such entities.
        /// </summary>
        public Entity(int id, string objectID, string type, string name, string address, string city)
            : this(id, objectID, type, name, address, city, null)
        {
            EventDbId = 0;
        }

        public Entity(int id, string objectID, string type, string name, string address, string city, Location loc)
            : this()
        {
            ID = id;
            ObjectID = objectID;
            Type = type;
            Name = name;
            Address = address;
            City = city;
            Location = loc;
            EventDbId = 0;
        }

        public Entity(int id, string objectID, string type, string name, string address, string city, Location loc, string ANotes)
            : this(id, objectID, type, name, address, city, loc)
        {
            Notes = ANotes;
        }

        /// <summary>
        /// Layout: ID, ObjectID with no flag, the Times count followed by activity-byte/tick pairs,
        /// then six presence flags, then the present values in flag order. For example, Moving
        /// mapped to 5 minutes writes count 1, byte 2 and 3000000000 ticks.
        /// </summary>
        public void WriteData(RPCWriter w)
        {
            bool hasname = !String.IsNullOrEmpty(Name);
            bool hastype = !String.IsNullOrEmpty(Type);
            bool hasaddr = !String.IsNullOrEmpty(Address);
            bool hascity = !String.IsNullOrEmpty(City);
            bool hasloc = !(Location == null);
            bool hasnote = !String.IsNullOrEmpty(Notes);

            w.Write(ID);
            w.Write(ObjectID);
            w.Write(Times.Count);
            foreach (  KeyValuePair<CrewActivity,TimeSpan> kvp in Times  )
            {
                w.Write((byte)kvp.Key);
                w.Write(kvp.Value.Ticks);
            }
            w.Write(hasname); w.Write(hastype); w.Write(hasaddr); w.Write(hascity); w.Write(hasloc); w.Write(hasnote);
            if (  hasname  ) w.Write(Name);
            if (  hastype  ) w.Write(Type);
            if (  hasaddr  ) w.Write(Address);
            if (  hascity  ) w.Write(City);
            if (  hasloc   ) Location.WriteData(w);
            if (  hasnote  ) w.Write(Notes);
        }

        /// <summary>
        /// Must read fields in the same order WriteData writes them; any mismatch shifts every
        /// later field.
        /// </summary>
        public void ReadData(RPCReader r)
        {
            CrewActivity act;
            TimeSpan ts;
            ID = r.ReadInt32();
            ObjectID = r.ReadString();
            int nTimes = r.ReadInt32();
            for (  int i = 0; i < nTimes; ++i  )
            {
                act = (CrewActivity)r.ReadByte();
                ts = TimeSpan.FromTicks(r.ReadInt64());
                // The indexer merges into the existing dictionary: a repeated activity keeps the
                // last value, and entries already present but absent from the stream survive.
                Times[act] = ts;
            }

            bool hasname = r.ReadBoolean();
            bool hastype = r.ReadBoolean();
            bool hasaddr = r.ReadBoolean();
            bool hascity = r.ReadBoolean();
            bool hasloc = r.ReadBoolean();
            bool hasnote = r.ReadBoolean();
            if (  hasname  ) Name = r.ReadString();
            if (  hastype  ) Type = r.ReadString();
            if (  hasaddr  ) Address = r.ReadString();
            if (  hascity  ) City = r.ReadString();
            // A new Location is allocated on each read, so the instance does not share state with
            // earlier values.
            if (  hasloc   ) { Location = new Location(); Location.ReadData(r); }
            if (  hasnote  ) Notes = r.ReadString();
        }

        public override string ToString() { return String.Format("Object {0}, Name = {1}, Type = {2}", ID, Name, Type); }
    }

    public class EventNote
    {
        public int ID;
        public string Note;
        public int Position;

        /// <summary>
        /// Defaults to ID -1 and an empty note.
        /// </summary>
        public EventNote() : this(-1, "") { }

        public EventNote(int id, string note)
        {
            this.ID = id;
            this.Note = note;
        }

        /// <summary>
        /// Position is set only here; WriteData and ReadData carry just ID and Note.
        /// </summary>
        public EventNote(int Id, string note, int Position)
            : this(Id, note)
        {
            this.Position = Position;
        }

        public void WriteData(RPCWriter w)
        {
            w.Write(ID);
            w.Write(Note);
        }

        public void ReadData(RPCReader r)
        {
            ID = r.ReadInt32();
            Note = r.ReadString();
        }
    }

    public class Location : IRPC
    {
        /// <summary>
        /// A single shared instance whose fields all hold their default values.
        /// </summary>
        public static readonly Location Empty = new Location();

        public DateTime TimeStamp;
        public double Latitude;
        public double Longitude;
        public float Heading;
        public float Speed;
        public float Altitude;
        public SignalQuality Quality;

        public Location() { }

        public Location(double lat, double lon)
        {
            Latitude = lat; Longitude = lon;
        }

        /// <summary>
        /// Timestamp, two doubles, three floats, then the quality as one byte, mirrored exactly by
        /// ReadData.
        /// </summary>
        public void WriteData(RPCWriter w)
        {
            w.Write(TimeStamp);
            w.Write(Latitude);
            w.Write(Longitude);
            w.Write(Heading);
            w.Write(Speed);
            w.Write(Altitude);
            w.Write((byte)Quality);
        }

        public void ReadData(RPCReader r)
        {
            TimeStamp = r.ReadDateTime();
            Latitude = r.ReadDouble();
            Longitude = r.ReadDouble();
            Heading = r.ReadSingle();
            Speed = r.ReadSingle();
            Altitude = r.ReadSingle();
            Quality = (SignalQuality)r.ReadByte();
        }

        public override string ToString()
        {
            // Five decimals using the current culture, e.g. 52.1 and 4.25 give "52.10000:4.25000".
            return String.Format("{0}:{1}", Latitude.ToString("0.00000"), Longitude.ToString("0.00000"));
        }

        /// <summary>
        /// A shallow copy, but every field is a value type, so the copy changes independently of
        /// the original.
        /// </summary>
        public Location Copy()
        {
            return MemberwiseClone() as Location;
        }

    }

    public class Person : IRPC
    {
        public int ID;
        public string FullName;

        public Person() { }

        public Person(string fullname)
        {
            FullName = fullname;
        }

        public Person(int id, string fullname)
        {
            ID = id;
            FullName = fullname;
        }

        /// <summary>
        /// ID is always written; the name follows only when its flag is true.
        /// </summary>
        public void WriteData(RPCWriter w)
        {
            w.Write(ID);
            bool hasname = !String.IsNullOrEmpty(FullName);
            w.Write(hasname);
            if (  hasname  ) w.Write(FullName);
        }

        public void ReadData(RPCReader r)
        {
            ID = r.ReadInt32();
            bool hasname = r.ReadBoolean();
            if ( hasname ) FullName = r.ReadString();
        }
    }

    public class Picture : IRPC
    {
        public int ID;
        public string Name;
        public byte[] Data;

        public Picture() { }

        public Picture(int id, string name, byte[] data)
        {
            this.ID = id;
            this.Name = name;
            this.Data = data;
        }

        public void WriteData(RPCWriter w)
        {
            w.Write(ID);
            bool hasname = !String.IsNullOrEmpty(Name);
            w.Write(hasname);
            if ( hasname ) w.Write(Name);
            // Null and empty data both write a length of 0, so after a read Data is an empty
            // array, not null.
            if (  Data == null || Data.Length == 0  ) w.Write(0);
            else { w.Write(Data.Length); w.Write(Data, 0, Data.Length); }
        }

        public void ReadData(RPCReader r)
        {
            ID = r.ReadInt32();
            bool hasname = r.ReadBoolean();
            if ( hasname ) Name = r.ReadString();
            int n = r.ReadInt32();
            // A negative length is rejected before any reading or allocation.
            if ( n < 0 ) throw new InvalidDataException("Picture data length is negative.");
            Data = ReadBlock(r, n);
        }

        /// <summary>
        /// Reads in chunks of at most 65536 bytes into a growing MemoryStream; 150000 bytes arrive
        /// as 65536, 65536 and 18928. An empty chunk stops the loop, so the result can be shorter
        /// than count.
        /// </summary>
        private static byte[] ReadBlock(RPCReader r, int count)
        {
            if ( count == 0 ) return new byte[0];
            using (  MemoryStream ms = new MemoryStream()  )
            {
                while (  count > 0  )
                {
                    byte[] chunk = r.ReadBytes(Math.Min(count, 65536));
                    if (  chunk == null || chunk.Length == 0  ) break;
                    ms.Write(chunk, 0, chunk.Length);
                    count -= chunk.Length;
                }
                return ms.ToArray();
            }
        }
    }

    public class State : IRPC
    {
        /// <summary>
        /// An ID of 0, an empty name, zero length and the transparent Colour.Empty.
        /// </summary>
        public static readonly State Empty = new State(0, String.Empty, TimeSpan.Zero, Colour.Empty);

        public int ID;
        public string Name;
        public TimeSpan Length;
        public Colour Color;

        public State() : this(String.Empty) { }

        public State(string name) : this(0, name) { }

        public State(int id, string name) : this(id, name, TimeSpan.Zero) { }

        public State(int id, string name, TimeSpan length) : this(id, name, length, Colour.Empty) { }

        public State(int id, string name, TimeSpan length, Colour color)
        {
            this.ID = id;
            this.Name = name;
            this.Length = length;
            this.Color = color;
        }

        /// <summary>
        /// Hashes only Name, matching Equals, which also compares only Name; a null name maps to a
        /// fixed constant.
        /// </summary>
        public override int GetHashCode()
        {
            return Name != null ? Name.GetHashCode() : 12345;
        }
        
        public override string ToString() { return String.Format("State {0}",Name); }
        
        /// <summary>
        /// Compares names only, whereas == also requires equal IDs, so two states with one name and
        /// different IDs are Equals but not ==.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (  obj == null ) return false;
            else if (  !(obj is State)  ) return false;
            else return Name == ((State)obj).Name;
        }
        
        /// <summary>
        /// Null tests go through Object.Equals so that they do not call this operator again and
        /// recurse.
        /// </summary>
        public static bool operator ==(State x, State y)
        {
            if (Object.Equals(x, null) && Object.Equals(y, null)) return true;
            if (Object.Equals(x, null) && !Object.Equals(y, null)) return false;
            if (!Object.Equals(x, null) && Object.Equals(y, null)) return false;

            return x.Name == y.Name && x.ID == y.ID;
        }

        public static bool operator !=(State x, State y)
        {
            return !(x == y);
        }

        /// <summary>
        /// Order is name flag, ID, length ticks, the Colour's four bytes, and the name last.
        /// </summary>
        public void WriteData(RPCWriter w)
        {
            bool hasname = !String.IsNullOrEmpty(Name);
            w.Write(hasname);
            w.Write(ID);
            w.Write(Length.Ticks);
            Color.WriteData(w);
            if (  hasname  ) w.Write(Name);
        }

        public void ReadData(RPCReader r)
        {
            bool hasname = r.ReadBoolean();
            ID = r.ReadInt32();
            Length = TimeSpan.FromTicks(r.ReadInt64());
            // Color is a mutable struct field, so ReadData updates it in place rather than a copy.
            Color.ReadData(r);
            if (  hasname  ) Name = r.ReadString();
        }
    }
}
