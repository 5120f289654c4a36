/*
 * Fetches every program point from the controller through one Bridge and prints each one's id,
 * type, robot position and orientation, tprog X/Y/Z and joint positions, then returns the bridge's
 * status code. An exception while fetching or printing is caught, a failure line is printed, and
 * the status code is still returned.
 */
using Lanvilia.IR;

public class ReadAllProgramPoses
{
    // Read all program poses on all programs and indexes
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        // Create the IR object
        var bridge = new Bridge(controllerIP, useLocalProxy);
        // Create the get request and log the program pose returned
        try
        {
            var points = bridge.ProgramPoint.GetAllProgramPoints();
            // Points printed before an exception stay on the console, with the failure message
            // after them.
            foreach (var point in points)
            {
                Console.WriteLine($"Point ID: {point.value.id}, Type: {point.value.pp_type}");
                Console.WriteLine($"Position: X={point.value.irobpos.X}, Y={point.value.irobpos.Y}, Z={point.value.irobpos.Z}");
                Console.WriteLine($"Orientation: A={point.value.irobpos.A}, B={point.value.irobpos.B}, C={point.value.irobpos.C}");
                Console.WriteLine($"TPValue: X={point.value.tprog.X}, Y={point.value.tprog.Y}, Z={point.value.tprog.Z}");
                Console.WriteLine($"Joint Positions: [{string.Join(", ", point.value.joint_pos)}]");
            }
            Console.WriteLine("Read all program poses");
            return bridge.StatusCode;
        }
        catch
        {
            Console.WriteLine("Failed to read all program poses");
            return bridge.StatusCode;
        }
    }
}
