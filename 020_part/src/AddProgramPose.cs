using Lanvilia.IR;

/// <summary>
/// Builds point 2 of program 0 and posts it to the controller, returning the bridge status whether
/// the call succeeded or threw.
/// </summary>
public class AddProgramPose
{
    // Creates and adds a new program pose at program 0, index 2 in Cartesian coordinates using default parameters and current robot position
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {

        //This is because we are using a Prog_Float Pose, if point type is Prog_float the data_type should be Pose as well
        var data_type = Lanvilia.IR.ProgrampointDataType.Pose;

        // What TCP does the prog_float use? Can be empty
        var etool = new
        {
            name = "Setup 1 Tool 1",
            id = 0,
            type = "x:tool_data"
        };

        // Using null values will assign default values NOTE: All units are in mm and degrees
        var probotPose = new PositionValue(X:null, Y:null, Z:null, A:null, B:null, C:null); 
        // These fields are passed as all-null values rather than as null references, so the
        // controller fills in its defaults for each one.
        var prognoPose = new PositionValue(X:null, Y:null, Z:null, A:null, B:null, C:null);
        var ecustomframe = new TPValue(X:null, Y:null, Z:null, A:null, B:null, C:null);
        var etoolframe = new TPValue(X:null, Y:null, Z:null, A:null, B:null, C:null);
        var eExternalFrame = new TPValue(X:null, Y:null, Z:null, A:null, B:null, C:null);
        // The same all-zero value is passed twice in the constructor call below, once for each of
        // two position slots.
        var DefaultPosition = new TPValue(X: 0, Y: 0, Z: 0, A: 0, B: 0, C: 0);

        var pp_type = Lanvilia.IR.ProgrampointType.Prog_Float; // Has to be Prog_Float or Prog_Abs, remember data_type to be Prog_Abs to make it work
        var extjpos = new List<double>();
        var config_flags = new List<int>();
        // Creating a point value will set a default position and all zeros. Set null attributes to default
        var pointvalue = new ProgramPointValue(id: 2, pp_type, null, null, null, null, null, null, null, null, data_type, extjpos, false,
            false, etool, config_flags, ecustomframe, 0, etoolframe, eExternalFrame, false, DefaultPosition, DefaultPosition, probotPose, prognoPose);
        // The type names program 0, while the point id 2 is set inside the value above.
        var pointtype = new ProgramPointType(id: 0, name: "Program 0");

        // Create the JSON post request
        ProgrampointJsonRpc.ProgrampointPostRequest postRequest = new ProgrampointJsonRpc.ProgrampointPostRequest(0UL, value: pointvalue, type: pointtype);
        // Create the IR object
        var bridge = new Bridge(controllerIP, useLocalProxy);
        // Execute the post request and log the status code
        try
        {
            // Any exception is caught and only a message is printed, so a caller can tell failure
            // only from the returned status code.
            bridge.ProgramPoint.AddProgramPoint(postRequest);
            Console.WriteLine("Added program pose");
            return bridge.StatusCode;
        }
        catch 
        {
            Console.WriteLine($"Failed to add program pose");
            return bridge.StatusCode;
        }
    }
}
