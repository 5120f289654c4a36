using System;
using System.Data.SqlTypes;
using System.Diagnostics.CodeAnalysis;
using Lanvilia.IR;
using Lanvilia.IR.A1x.WebApi.Client;


using A1x = Lanvilia.IR.A1x.Abstractions.Alarm;

public class GetTopAlarm
{

    public static Lanvilia.IR.StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        try
        {
            // Create an A1xRemoteClient instance for remote communication
            // The using declaration disposes the client when Run returns, after the key-press
            // wait.
            using var client = new A1xRemoteClient(endpointURL: controllerIP, callFromLocalProxyServer: useLocalProxy);
            // Subscribe to CommunicationEventInfo for logging
            client.CommunicationEventInfo += (_, info) => Console.WriteLine($"{info.Action}, {info.Message}");
            var alarmProxy = client.Alarms();
            // The callback discards the alarm and status code; the result does not reflect what
            // the controller returned.
            alarmProxy.GetTop((info, statusCode) =>
            {
                return StatusCode.Success;
            });
            // The key-press wait is inside try, so after an exception this step returns without
            // waiting.
            Console.Read();
            return StatusCode.Success;
        }

        catch (Exception ex)
        {
            Console.Error.WriteLine(ex.ToString());
            return StatusCode.Failed;
        }

        }
}
