// Example for DriverWebPush: does the host program's part. It writes the client system's
// database connection to HKCU\Software\SelviDexClient\DBConnection (the davp database of
// DriverManager/sql/setup.sh), then pushes the event, user and object ids given on the command
// line to the URL in davp.dbo.variables and prints the result.
using System;
using System.Text;
using DriverWebPush;
using Microsoft.Win32;

class Program
{
    static void Main(string[] args)
    {
        if (args.Length != 3)
        {
            Console.WriteLine("Usage: PushExample.exe <eventId> <userId> <objectId>");
            return;
        }

        RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\SelviDexClient\DBConnection");
        key.SetValue("Host", "127.0.0.1");
        key.SetValue("UserName", "davp");
        key.SetValue("Password", Convert.ToBase64String(Encoding.ASCII.GetBytes("davp")));
        key.Close();

        bool pushed = PushSender.Push(int.Parse(args[0]), int.Parse(args[1]), int.Parse(args[2]));
        Console.WriteLine(pushed ? "Pushed." : "Push failed; see the event log.");
    }
}
