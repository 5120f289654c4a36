/*
 * Runs the script once against a fixed controller address with the proxy flag off, then logs the
 * returned code and message.
 */
using System.Diagnostics;
using Lanvilia.IR;
using Lanvilia.IR.A1Mini;

class Program
{
    static void Main()
    {
        string robotIP = "192.168.2.4";
        bool useLocalProxy = false;
        StatusCode status = ExecuteBasScript.Run(robotIP, useLocalProxy);
        Debug.WriteLine($"Done with return code {status.ErrorID}: {status.Message}");
    }
}
