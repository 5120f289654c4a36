/*
 * Fetches program point number 2 through a new Bridge, prints its id, type, robot pose, tprog
 * X/Y/Z and joint positions, and returns the bridge's status code. An exception in the request or
 * while printing is caught and reported, and the status code is returned on both paths.
 */
using Lanvilia.IR;

public class ReadProgramPose
{
    // Read a singe program pose at program 0 index 1
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        // Create the IR object
        var bridge = new Bridge(controllerIP, useLocalProxy);

        // Create the get request and log the program pose returned
        try
        {
            // This is the same number 2 that AddProgramPose gives as its point id, and Main runs
            // that step just before this one.
            int progNo = 2;
            var point = bridge.ProgramPoint.GetProgramPoint(progNo);
            Console.WriteLine($"Point ID: {point.value.id}, Type: {point.value.pp_type}");
            Console.WriteLine($"Position: X={point.value.irobpos.X}, Y={point.value.irobpos.Y}, Z={point.value.irobpos.Z}");
            Console.WriteLine($"Orientation: A={point.value.irobpos.A}, B={point.value.irobpos.B}, C={point.value.irobpos.C}");
            Console.WriteLine($"TPValue: X={point.value.tprog.X}, Y={point.value.tprog.Y}, Z={point.value.tprog.Z}");
            Console.WriteLine($"Joint Positions: [{string.Join(", ", point.value.joint_pos)}]");
            Console.WriteLine($"Read program pose");
            return bridge.StatusCode;
        }
        catch 
        {
            Console.WriteLine("Failed to read program pose");
            return bridge.StatusCode;
        }
    }
}
