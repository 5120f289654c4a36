using System;
using System.Threading.Tasks;
using Lanvilia.IR;

// This example code shows how to read the controller version and log whether or not the process was successful.
//
// The example is self-contained and includes both the setup and the approach to reading the controller version.

public class Test
{
    public static async Task Main()
    {
        // Must be the controller's address on the local network.
        const string controllerIP = "10.27.1.254";  // <---- INPUT VALUE HERE
        
        // The first command-line argument, when given, replaces the address above.
        string[] args = Environment.GetCommandLineArgs()[1..];

        // Create arm instance
        var controller = new Arm(args.Length > 0 ? args[0] : controllerIP);
        
        // Connect to controller
        var code = await controller.Connect();
        // A failed Connect is reported, and the arm is disconnected without reading the version.
        Console.WriteLine(code != StatusCode.OK ? code.GetDescription() : "Successfully connected.");
        if (code != StatusCode.OK)
        {
            controller.Disconnect();
            return;
        }
        
        // Get Version
        (string version, code) = controller.GetVersion();
        // The status returned by GetVersion is never checked, so a failed read still prints
        // whatever version string came back.
        Console.WriteLine("Version: " + version);
        
        // Disconnect
        code = controller.Disconnect();
        Console.WriteLine(code != StatusCode.OK ? code.GetDescription() : "Successfully disconnected.");
    }
}
