/*
 * Runs the four file-manager demonstrations in a fixed order against the loopback address with the
 * local proxy off, and ignores each returned status.
 */
namespace JulyApiOperation;

using Lanvilia.IR;
using System;

class Program
{
    private static void Main()
    {
        Console.WriteLine(typeof(Program).Namespace);

        var controllerIP = "127.0.0.1";
        var useLocalProxy = false;

        BlockProgramOperations.Run(controllerIP, useLocalProxy);
        TrajectoryProgramOperations.Run(controllerIP, useLocalProxy);
        TmpFileOperations.Run(controllerIP, useLocalProxy);
        UserProgramOperations.Run(controllerIP, useLocalProxy);
    }
}
