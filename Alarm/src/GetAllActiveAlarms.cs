/*
 * Fetches all active alarms through a remote client that logs each communication event to the
 * console, returning Failed only when an exception is thrown.
 */
using System;
using Lanvilia.IR;
using Lanvilia.IR.A1x.WebApi.Client;
using A1x = Lanvilia.IR.A1x.Abstractions.Alarm;

public class GetAllActiveAlarms
{

    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        try
        {
            // Create an A1xRemoteClient instance for remote communication
            using var client = new A1xRemoteClient(endpointURL: controllerIP, callFromLocalProxyServer: useLocalProxy);
            // Subscribe to CommunicationEventInfo for logging
            client.CommunicationEventInfo += (_, info) => Console.WriteLine($"{info.Action}, {info.Message}");
            var alarmProxy = client.Alarms();
            // The callback ignores the alarms and status it receives.
            alarmProxy.GetAll(1, (alarms, statusCode) =>
            {
                return StatusCode.Success;
            });
            return StatusCode.Success;
        }

        catch (Exception ex)
        {
            Console.Error.WriteLine(ex.ToString());
            return StatusCode.Failed;
        }
        finally
        {
            // Runs on both the success and failure paths, waiting for console input before
            // returning.
            Console.Read();
        }
    }

}
