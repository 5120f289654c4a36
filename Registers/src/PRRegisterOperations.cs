/*
 * Opens a PRRegisters handle, reads the Position at index 0, changes its X, Y and Z translation,
 * and stores the result at index 1. It stops at the first call whose status is not Ok.
 */
using System.Net;
using Lanvilia.IR;

public class PRRegisterOperations
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        HttpStatusCode statusCode = HttpStatusCode.OK;

        string realIP = controllerIP;
        // With the default true, the loopback address replaces controllerIP.
        if (useLocalProxy)
            realIP = "127.0.0.1";
        
        var handle = new PRRegisters();
        var ret = handle.Initialize(realIP, 2, statusCode);
        if (ret != StatusCode.Ok)
        {
            return ret;
        }

        // Read value.
        Position value = new Position();
        ret = handle.GetPosition((short)0, out value);
        if (ret != StatusCode.Ok)
        {
            return ret;
        }

        // Write value.
        value.Pose.Trans.X = 60 * 1e3;
        value.Pose.Trans.Y = 30 * 1e3;
        value.Pose.Trans.Z = -40 * 1e3;
        ret = handle.AddPosition((short)1, value);
        if (ret != StatusCode.Ok)
        {
            return ret;
        }
        return StatusCode.Ok;
    }
}
