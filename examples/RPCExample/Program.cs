// Example for LanveRixData and External: a data object written and read back, then
// messages sent through an RPCSocket over loopback and printed as they arrive.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using External.SelviDex.Messages;
using LanveRix.Data;
using LanveRix.RPC;

class Program
{
    static void Main()
    {
        Entity entity = new Entity(1, "OBJ-1", "Shop", "Corner shop", "Main st. 1", "Vilnius", new Location(54.687, 25.279));
        MemoryStream stream = new MemoryStream();
        // The writer is left undisposed, so the stream stays open; rewinding to 0 lets the reader
        // start at the first byte that was written.
        entity.WriteData(new RPCWriter(stream));
        stream.Position = 0;
        Entity copy = new Entity();
        copy.ReadData(new RPCReader(stream));
        Console.WriteLine("Read back: {0} at {1}", copy, copy.Location);

        // Pack throws for any message type that is not registered, so the External assembly's
        // messages must be reflected before the first Send.
        RPCManager.Reflect(typeof(StateRequest).Assembly);
        Socket listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        // Port 0 lets the system pick a free port, which is then read back from LocalEndPoint for
        // the client.
        listener.Bind(new IPEndPoint(IPAddress.Loopback, 0));
        listener.Listen(1);
        RPCSocket client = new RPCSocket();
        client.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndPoint).Port);

        RPCSocket receiver = new RPCSocket();
        // The count of 3 matches the three Send calls below, and each arriving message signals
        // once.
        CountdownEvent pending = new CountdownEvent(3);
        receiver.GotMessage += (source, message) =>
        {
            CommonMessage common = message as CommonMessage;
            Console.WriteLine("Received {0}{1}", message.GetType().Name,
                common == null ? "" : String.Format(": driver {0} {1}, state {2}", common.DriverID, common.DriverName, common.StateName));
            pending.Signal();
        };
        // The client's connect already waits in the backlog of 1, so Accept returns at once.
        receiver.BeginReceive(listener.Accept());

        Feature_MaxDrivers max = new Feature_MaxDrivers(2);
        max.AddDriver(7);
        client.Send(new StateRequest(3, "idle", "", "Driver A", 7, 4));
        client.Send(max);
        client.Send(new CheckHealth());
        // Wait returns when all three messages have arrived or after 5000 ms, whichever comes
        // first; its result is not checked.
        pending.Wait(5000);
        client.Close();
    }
}
