/*
 * Runs the Modbus, MR, PR, R and SR register demos in that order against one controller address.
 * It logs a header before each demo and stops at the first one that returns a status other than
 * Ok.
 */
namespace Registers;

using Lanvilia.IR;

class Program
{
    static void Main()
    {
        string ControllerIP = "127.0.0.1";

        // Modbus operations.
        StaticLogger.LogInformation("Modbus operations");
        // Run is called without useLocalProxy, so each demo takes the default true and connects to
        // loopback whatever ControllerIP holds.
        var ret = ModbusRegisterOperations.Run(ControllerIP);
        if (ret != StatusCode.Ok)
        {
            // The failing status is logged and Main returns, so every later demo is skipped.
            StaticLogger.LogInformation($"run state failed, ret:{ret}");
            return;
        }

        // Robot register operations.
        StaticLogger.LogInformation("MR operations");
        ret = MRRegisterOperations.Run(ControllerIP);
        if (ret != StatusCode.Ok)
        {
            StaticLogger.LogInformation($"run state failed, ret:{ret}");
            return;
        }
        StaticLogger.LogInformation("PR operations");
        ret = PRRegisterOperations.Run(ControllerIP);
        if (ret != StatusCode.Ok)
        {
            StaticLogger.LogInformation($"run state failed, ret:{ret}");
            return;
        }

        StaticLogger.LogInformation("R operations");
        ret = RRegisterOperations.Run(ControllerIP);
        if (ret != StatusCode.Ok)
        {
            StaticLogger.LogInformation($"run state failed, ret:{ret}");
            return;
        }

        StaticLogger.LogInformation("SR operations");
        ret = SRRegisterOperations.Run(ControllerIP);
        if (ret != StatusCode.Ok)
        {
            StaticLogger.LogInformation($"run state failed, ret:{ret}");
            return;
        }
    }
}
