/*
 * Opens an RRegisters handle, reads register 1 as an int, then writes 101 back into that same
 * register. It returns the first status that is not Ok.
 */
using System.Net;
using Lanvilia.IR;

public class RRegisterOperations
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        HttpStatusCode statusCode = HttpStatusCode.OK;

        string realIP = controllerIP;
        // With the default true, the given controllerIP is ignored and the loopback address is
        // used.
        if (useLocalProxy)
            realIP = "127.0.0.1";
        
        var handle = new RRegisters();
        var ret = handle.Initialize(realIP, 2, statusCode);
        if (ret != StatusCode.Ok)
        {
            return ret;
        }

        // Read value.
        int value = -1;
        ret = handle.GetDecimalRegister((short)1, out value);
        if (ret != StatusCode.Ok)
        {
            return ret;
        }

        // Write value.
        value = 101;
        // The fixed 101 replaces whatever was read from index 1.
        ret = handle.AddDecimalRegister((short)1, value);
        if (ret != StatusCode.Ok)
        {
            return ret;
        }
        return StatusCode.Ok;
    }
}
