// Stand-in for the dispatch server that commands the drivers' devices (not part of this code base).
// A plain server for running the driver manager here: it accepts the managers on 127.0.0.1, sends
// each the allowed drivers (the last Feature_MaxDrivers) as it connects, answers ownership and
// assignment requests, sends the list-changed notices to every manager, passes every other message
// on to the other managers, and lets a user at its console play the drivers' devices by typing
// `MessageName arg1 arg2 ...`. Start: SelviDexServer.exe [port [max id id ...]].
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using External.SelviDex.Messages;
using LanveRix.Data;
using LanveRix.RPC;

class Program
{
    static readonly List<Socket> FClients = new List<Socket>();
    // The allowed drivers, sent to each manager as it connects.
    static RPCMessage FMaxDrivers;

    static void Main(string[] args)
    {
        UInt16 port = args.Length > 0 ? UInt16.Parse(args[0]) : (UInt16)30006;
        RPCManager.Reflect(typeof(ManagerPing).Assembly);
        if (args.Length > 1)
            FMaxDrivers = Build("Feature_MaxDrivers " + string.Join(" ", args.Skip(1)));
        Socket listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        listener.Bind(new IPEndPoint(IPAddress.Loopback, port));
        listener.Listen(10);
        Console.WriteLine("Dispatch server stand-in listening on 127.0.0.1:{0}", port);
        listener.BeginAccept(Accepted, listener);

        string line;
        while ((line = Console.ReadLine()) != null)
            try
            {
                if (line.Trim().Length == 0) continue;
                RPCMessage message = Build(line);
                if (message is Feature_MaxDrivers) FMaxDrivers = message;
                SendToAll(message, null);
                Console.WriteLine("Sent {0}", message.GetType().Name);
            }
            catch (Exception e)
            {
                Console.WriteLine("Not sent: {0}", e.Message);
            }
    }

    static void Accepted(IAsyncResult AResult)
    {
        Socket listener = (Socket)AResult.AsyncState;
        Socket client = listener.EndAccept(AResult);
        listener.BeginAccept(Accepted, listener);
        lock (FClients) FClients.Add(client);
        Console.WriteLine("Manager connected: {0}", client.RemoteEndPoint);
        if (FMaxDrivers != null) SendTo(client, FMaxDrivers);

        RPCSocket reader = new RPCSocket();
        reader.GotMessage += Received;
        reader.LostClient += s =>
        {
            lock (FClients) FClients.Remove(s);
            Console.WriteLine("Manager left");
        };
        reader.BeginReceive(client);
    }

    static void Received(Socket ASource, RPCMessage AMessage)
    {
        if (AMessage is ManagerPing) return;
        Console.WriteLine("Received {0}", AMessage.GetType().Name);

        OwnershipRequest ownership = AMessage as OwnershipRequest;
        AssignEvent assign = AMessage as AssignEvent;
        if (ownership != null)
        {
            if (ownership.RequestType == OwneshipType.Acquire)
                SendTo(ASource, new OwnershipRequest(ownership.DriverID, true, ownership.PendingOperation, ownership.RequestType, 0));
        }
        else if (assign != null)
            SendTo(ASource, new AssignEvent(assign, AssignmentResult.AssignedAsActive));
        else if (AMessage is DriverListChanged || AMessage is StateListChanged || AMessage is ZoneListChanged || AMessage is NoteListChanged)
            SendToAll(AMessage, null);
        else
            SendToAll(AMessage, ASource);
    }

    static void SendToAll(RPCMessage AMessage, Socket AExcept)
    {
        List<Socket> clients;
        lock (FClients) clients = FClients.Where(c => c != AExcept).ToList();
        foreach (Socket client in clients)
            SendTo(client, AMessage);
    }

    static void SendTo(Socket AClient, RPCMessage AMessage)
    {
        try
        {
            AClient.Send(RPCManager.Pack(AMessage));
        }
        catch (Exception e)
        {
            Console.WriteLine("Send failed: {0}", e.Message);
        }
    }

    /// <summary>
    /// Builds the named message with its constructor of as many parameters as the line gives.
    /// Feature_MaxDrivers takes its max, then the allowed driver ids.
    /// </summary>
    static RPCMessage Build(string ALine)
    {
        List<string> words = Regex.Matches(ALine, "\"([^\"]*)\"|(\\S+)").Cast<Match>()
            .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToList();
        Type type = typeof(ManagerPing).Assembly.GetTypes()
            .FirstOrDefault(t => t.Name == words[0] && typeof(RPCMessage).IsAssignableFrom(t));
        if (type == null) throw new ArgumentException("no message named " + words[0]);

        if (type == typeof(Feature_MaxDrivers))
        {
            Feature_MaxDrivers max = new Feature_MaxDrivers(int.Parse(words[1]));
            foreach (string id in words.Skip(2)) max.AddDriver(int.Parse(id));
            return max;
        }

        string[] values = words.Skip(1).ToArray();
        ConstructorInfo ctor = type.GetConstructors().FirstOrDefault(c => c.GetParameters().Length == values.Length);
        if (ctor == null) throw new ArgumentException(String.Format("{0} has no constructor of {1} arguments", type.Name, values.Length));
        ParameterInfo[] parameters = ctor.GetParameters();
        object[] arguments = new object[values.Length];
        for (int i = 0; i < values.Length; i++)
            arguments[i] = Convert(values[i], parameters[i].ParameterType);
        return (RPCMessage)ctor.Invoke(arguments);
    }

    static object Convert(string AValue, Type AType)
    {
        if (AType == typeof(Location))
        {
            string[] parts = AValue.Split(',');
            return new Location(double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture)) { TimeStamp = DateTime.Now };
        }
        if (AType.IsEnum)
            return Enum.Parse(AType, AValue, true);
        return System.Convert.ChangeType(AValue, AType, CultureInfo.InvariantCulture);
    }
}
