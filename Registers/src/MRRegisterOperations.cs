/*
 * Opens an MRRegisters handle, reads register 0 as an int, then writes 101 into register 1. It
 * returns the first status that is not Ok, or Ok when all three calls succeed.
 */
using System.Net;
using Lanvilia.IR;

public class MRRegisterOperations
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        HttpStatusCode statusCode = HttpStatusCode.OK;

        string realIP = controllerIP;
        // With the default true, the given controllerIP is ignored and the loopback address is
        // used.
        if (useLocalProxy)
            realIP = "127.0.0.1";
        
        var handle = new MRRegisters();
        var ret = handle.Initialize(realIP, 2, statusCode);
        if (ret != StatusCode.Ok)
        {
            return ret;
        }

        // Read value.
        int value = -1;
        ret = handle.GetDecimalRegister((short)0, out value);
        if (ret != StatusCode.Ok)
        {
            return ret;
        }

        // Write value.
        value = 101;
        // The write uses the fixed 101, not the value just read.
        ret = handle.AddDecimalRegister((short)1, value);
        if (ret != StatusCode.Ok)
        {
            return ret;
        }
        return StatusCode.Ok;
    }
}
