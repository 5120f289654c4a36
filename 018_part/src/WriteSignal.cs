/*
 * Connects to the controller, then exercises DO signal 50 in two ways: directly, by reading it and
 * setting it to 0.0, and through the DO group I/O object, by setting it true then false and
 * reading it back after each write. Each call overwrites statusCode, so the returned status is
 * that of the final group read.
 */
using System;
using Lanvilia.IR;

public class WriteSignal
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        Console.WriteLine("Signals Demo");
        StatusCode statusCode = CommunicationClient.Default.Connect("Signals Demo", controllerIP, 10000, useLocalProxy);
        if (statusCode != StatusCode.Successful)
        {
            Console.WriteLine("Could not connect to the controller.");
            return statusCode;
        }


        var signal = CommunicationClient.Default.GetSignal(SignalType.DO, 50, out statusCode);
        AgileDebug.Info("signal", signal);
        statusCode = CommunicationClient.Default.SetSignalValue(SignalType.DO, 50, 0.0);

        GroupIo robotGroupIo = CommunicationClient.Default.GetGroupIo(SignalType.DO, out statusCode);
        AgileDebug.Info("GroupIO- robotGroupIo", robotGroupIo);

        // Baseline read before any group write, for comparison with the values logged after each
        // later write.
        var result = robotGroupIo.GetValue(50, out statusCode);
        AgileDebug.Info("GroupIO: "+result, robotGroupIo);


        Console.Write("End of Test 60");
        result = robotGroupIo.SetValue(50, true, out statusCode);
        result = robotGroupIo.GetValue(50, out statusCode);
        AgileDebug.Info("GroupIO: "+result, robotGroupIo);


        Console.Write("End of Test 10");
        result = robotGroupIo.SetValue(50, false, out statusCode);
        result = robotGroupIo.GetValue(50, out statusCode);
        AgileDebug.Info("GroupIO: "+result, robotGroupIo);

        Console.Write("End of Test 20");

        return statusCode;

    }


}
