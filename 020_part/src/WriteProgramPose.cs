using Lanvilia.IR;

/// <summary>
/// Overwrites point 2 of program 0 with a fixed pose of 1500, 1000, 1300 mm and 10, 90, 60 degrees.
/// </summary>
public class WriteProgramPose
{
    // Write a program pose point to a new location: program 0 index 2
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        // Modify position of point NOTE: All units are in mm and degrees
        var probotPose = new PositionValue(1500, 1000, 1300, 10, 90, 60);

        // This is because we are using a Prog_Float Pose, if point type is Prog_float the data_type should be Pose as well
        var data_type = Lanvilia.IR.ProgrampointDataType.Pose;

        // What TCP does the prog_float use? Can be empty
        var etool = new
        {
            name = "Setup 1 Tool 1",
            id = 0,
            type = "x:tool_data"
        };

        // Using null values will assign default values NOTE: All units are in mm and degrees
        var prognoPose = new PositionValue(X: null, Y: null, Z: null, A: null, B: null, C: null);
        // Every argument except the robot pose is built the same way as in the add step, so only
        // the position changes on the controller.
        var ecustomframe = new TPValue(X: null, Y: null, Z: null, A: null, B: null, C: null);
        var etoolframe = new TPValue(X: null, Y: null, Z: null, A: null, B: null, C: null);
        var eExternalFrame = new TPValue(X: null, Y: null, Z: null, A: null, B: null, C: null);
        var DefaultPosition = new TPValue(X: 0, Y: 0, Z: 0, A: 0, B: 0, C: 0);

        var pp_type = Lanvilia.IR.ProgrampointType.Prog_Float; // Has to be Prog_Float or Prog_Abs, remember data_type to be Prog_Abs to make it work
        var extjpos = new List<double>();
        var config_flags = new List<int>();
        // Creating a point value will set a default position and all zeros. Set null attributes to default
        var pointvalue = new ProgramPointValue(id: 2, pp_type, null, null, null, null, null, null, null, null, data_type, extjpos, false,
            false, etool, config_flags, ecustomframe, 0, etoolframe, eExternalFrame, false, DefaultPosition, DefaultPosition, probotPose, prognoPose);
        // The program comes from this type object, while progNo below selects point 2; the two
        // have to name the same point as the id in the value.
        var pointtype = new ProgramPointType(id: 0, name: "Program 0");
        // Create the IR object
        var bridge = new Bridge(controllerIP, useLocalProxy);

        // Create the patch and set request and log the returned status code
        try
        {
            // Make the new program pose and request it the writing task
            var request = new ProgrampointJsonRpc.ProgrampointPutRequest(0UL, value: pointvalue, type: pointtype);
            int progNo = 2;
            // A put to an index that was never added goes to the catch, which returns the status
            // rather than rethrowing.
            bridge.ProgramPoint.WriteProgramPoint(progNo, request);
            Console.WriteLine($"Wrote program pose");
            return bridge.StatusCode;
        }
        catch 
        {
            Console.WriteLine($"Failed to write program pose");
            return bridge.StatusCode;
        }
    }
}
