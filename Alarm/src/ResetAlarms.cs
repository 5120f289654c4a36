using System;
using Lanvilia.IR;
using Lanvilia.IR.A1x.WebApi.Client;
using A1x = Lanvilia.IR.A1x.Abstractions.Alarm;

public class ResetAlarms
{
    public static Lanvilia.IR.StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        try
        {
            // Create an A1xRemoteClient instance for remote communication
            using var client = new A1xRemoteClient(endpointURL: controllerIP, callFromLocalProxyServer: useLocalProxy);
            // Subscribe to CommunicationEventInfo for logging
            client.CommunicationEventInfo += (_, info) => Console.WriteLine($"{info.Action}, {info.Message}");
            var alarmProxy = client.Alarms();
            // The top alarm is read before resetting, though the value is not used afterwards.
            var topalarm = alarmProxy.GetTop();
            // The reset status is returned, so a refused reset is reported to the caller.
            return alarmProxy.Reset();
        }

        catch (Exception ex)
        {
            Console.Error.WriteLine(ex.ToString());
            return StatusCode.Failed;
        }
        finally
        {
            // Waits for a key press whether the reset succeeded or threw.
            Console.Read();
        }
    }
}
