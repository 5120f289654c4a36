/*
 * Provides one static entry point, Run, which ignores its controller address and proxy flag and
 * returns a new StatusCode.
 */
using System.Numerics;
using System.Text.Json;
using Lanvilia.IR.Controller;                 // ProtoService / ProtoServices
using Lanvilia.IR.Utils;                      // StatusCode<T> definition
using Protocol = Lanvilia.IR.Protocol;        // AgileCommand, ...
using Coord  = Lanvilia.IR.Protocol.CoordinateSystemType;
using Lanvilia.IR;

public class OfflineTrajectory
{
    public static StatusCode Run(string controllerIP,bool useLocalProxy = true)
    {
        // Target-typed new uses StatusCode's parameterless constructor, so no controller is
        // contacted.
        return new();
    }
}
