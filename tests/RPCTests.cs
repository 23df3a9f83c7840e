/*
 * Checks the RPC layer two ways: messages sent between two RPCSockets over loopback TCP, and an
 * Entity written with RPCWriter and read back with RPCReader. In each case the test compares the
 * concrete type, the field values and the order on arrival. The socket test wires a listener, a
 * connecting client and an accepted server socket by hand before it sends anything.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using External.SelviDex.Messages;
using LanveRix.Data;
using LanveRix.RPC;
using Xunit;

// The tests share one database and the registry: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class RPCTests
    {
        [Fact]
        public void MessagesCrossAnRPCSocketAsTheirOwnTypes()
        {
            // The same assembly is reflected twice in a row, so the test also fails if a repeated
            // call throws; both calls come before any message is received.
            RPCManager.Reflect(typeof(StateRequest).Assembly);
            RPCManager.Reflect(typeof(StateRequest).Assembly);
            Socket listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            listener.Bind(new IPEndPoint(IPAddress.Loopback, 0));
            // A backlog of one holds the client's pending connection until Accept takes it.
            listener.Listen(1);

            RPCSocket client = new RPCSocket();
            client.Connect("127.0.0.1", (UInt16)((IPEndPoint)listener.LocalEndPoint).Port);
            Socket server = listener.Accept();
            RPCSocket receiver = new RPCSocket();
            var arrived = new System.Collections.Concurrent.BlockingCollection<RPCMessage>();
            // The handler is attached before BeginReceive so that no message is missed; messages
            // are raised off the test thread, so they go into a BlockingCollection.
            receiver.GotMessage += (s, m) => arrived.Add(m);
            receiver.BeginReceive(server);

            Feature_MaxDrivers max = new Feature_MaxDrivers(2);
            max.AddDriver(7);
            max.AddDriver(9);
            client.Send(new StateRequest(3, "idle", "text", "Driver A", 7, 4));
            client.Send(max);
            client.Send(new OwnershipRequest(7, true, Operation.EventCancellation, OwneshipType.Release, 6));

            RPCMessage first, second, third;
            // Each TryTake waits up to five seconds, and the assertions expect messages in the
            // order they were sent.
            Assert.True(arrived.TryTake(out first, 5000));
            Assert.True(arrived.TryTake(out second, 5000));
            Assert.True(arrived.TryTake(out third, 5000));
            StateRequest request = Assert.IsType<StateRequest>(first);
            // Comparing object arrays checks all six fields in a single assertion.
            Assert.Equal(new object[] { 3, "idle", "text", "Driver A", 7, 4 },
                new object[] { request.StateID, request.StateName, request.StateText, request.DriverName, request.DriverID, request.NewStateID });
            Feature_MaxDrivers drivers = Assert.IsType<Feature_MaxDrivers>(second);
            Assert.Equal(2, drivers.Max);
            Assert.Equal(new[] { 7, 9 }, drivers.Drivers);
            OwnershipRequest ownership = Assert.IsType<OwnershipRequest>(third);
            Assert.Equal(new object[] { 7, true, Operation.EventCancellation, OwneshipType.Release, 6 },
                new object[] { ownership.DriverID, ownership.OwnershipAllowed, ownership.PendingOperation, ownership.RequestType, ownership.DriverStateId });

            ManualResetEvent lost = new ManualResetEvent(false);
            receiver.LostClient += s => lost.Set();
            // Closing the client ends the connection, and the receiver should then raise
            // LostClient.
            client.Close();
            Assert.True(lost.WaitOne(5000));
            listener.Close();
        }

        [Fact]
        public void EntityKeepsItsOptionalPartsOnARoundTrip()
        {
            // An empty Type and a null Address test how optional strings are written; the
            // timestamp and altitude test the optional Location parts.
            Entity sent = new Entity(5, "OBJ-5", "", "Shop", null, "Vilnius", new Location(54.68, 25.28) { TimeStamp = new DateTime(2026, 1, 2, 3, 4, 5), Altitude = 112 }, "back door");
            sent.Times[CrewActivity.Moving] = TimeSpan.FromMinutes(3);
            MemoryStream stream = new MemoryStream();
            sent.WriteData(new RPCWriter(stream));
            stream.Position = 0;
            Entity got = new Entity();
            got.ReadData(new RPCReader(stream));

            // The empty Type comes back as null, so empty and missing strings read back the same.
            Assert.Equal(new object[] { 5, "OBJ-5", null, "Shop", null, "Vilnius", "back door" },
                new object[] { got.ID, got.ObjectID, got.Type, got.Name, got.Address, got.City, got.Notes });
            Assert.Equal(TimeSpan.FromMinutes(3), got.Times[CrewActivity.Moving]);
            Assert.Equal(sent.Location.TimeStamp, got.Location.TimeStamp);
            Assert.Equal(sent.Location.ToString(), got.Location.ToString());
            Assert.Equal(112f, got.Location.Altitude);
            // Position equal to Length shows the reader consumed exactly the bytes the writer
            // produced.
            Assert.Equal(stream.Length, stream.Position);
        }
    }
}
