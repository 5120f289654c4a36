/*
 * Connects to the controller and returns the resulting status, printing a message first when the
 * connection does not succeed.
 */
using System;
using Lanvilia.IR;

public class ReadSignal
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

        return statusCode;

    }


}
