/*
 * Opens an SRRegisters handle and exercises switch registers. It reads index -1, then writes true
 * to index 0 and reads it back, then writes false to index 0 and reads it back, logging each read
 * as index -> value. The first call whose status is not Ok is returned at once, so later writes
 * and reads do not run.
 */
using System.Net;
using Lanvilia.IR;

public class SRRegisterOperations
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        HttpStatusCode statusCode = HttpStatusCode.OK;

        string realIP = controllerIP;
        if (useLocalProxy)
            realIP = "127.0.0.1";
        
        var handle = new SRRegisters();
        var ret = handle.Initialize(realIP, 0, statusCode);
        if (ret != StatusCode.Ok)
        {
            return ret;
        }

        // Read value.
        bool value;
        // Index -1 is passed on as given, and its value is logged only if this read returns Ok.
        ret = handle.GetOneSwitchRegister((short)-1, out value);
        if (ret != StatusCode.Ok)
        {
            return ret;
        }
        // Logs the literal index and the bool, for example "-1 -> True".
        StaticLogger.LogInformation($"{-1} -> {value}");

        // Write value.
        SwitchRegister item = new SwitchRegister();
        item.Idx = (short)0;
        item.IsTrue = true;
        ret = handle.AddOneSwitchRegister(item);
        if (ret != StatusCode.Ok)
        {
            return ret;
        }
        // Read value.
        ret = handle.GetOneSwitchRegister((short)0, out value);
        if (ret != StatusCode.Ok)
        {
            return ret;
        }
        StaticLogger.LogInformation($"{0} -> {value}");

        // Write value.
        item = new SwitchRegister();
        item.Idx = (short)0;
        item.IsTrue = false;
        // Same index 0 as the first write, now with false, so the next read checks the cleared
        // state.
        ret = handle.AddOneSwitchRegister(item);
        if (ret != StatusCode.Ok)
        {
            return ret;
        }
        // Read value.
        ret = handle.GetOneSwitchRegister((short)0, out value);
        if (ret != StatusCode.Ok)
        {
            return ret;
        }
        StaticLogger.LogInformation($"{0} -> {value}");

        return StatusCode.Ok;
    }
}
