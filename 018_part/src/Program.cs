/*
 * Runs the read demo, then the write demo, against a loopback controller through the local proxy.
 */
using System;
using Lanvilia.IR;

class Program
{
    static void Main()
    {
        var ip = "127.0.0.1";

        Console.WriteLine("Reading Signal: {0}", ip);
        ReadSignal.Run(ip, true);

        Console.WriteLine("Writing Signal: {0}", ip);
        WriteSignal.Run(ip, true);

    }

}
