using Lanvilia.IR;

/// <summary>
/// Converts point 2 from the Abstract form to the External form, sending five zeroed external-axis
/// values along with the request.
/// </summary>
public class ConvertProgramPose
{
    // Convert a program point using the index of a program. When using this tutorial, I recommend first deleting all point in program 0, and adding a cartesian program point
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {

        // Convert internal points ProgPointAbs to Abstract and modify externaljointpos external axis
        var requestvalue = new
        {
            extjpos = new List<double>() {0,0,0,0,0}
        };
        // Create the IR object
        var bridge = new Bridge(controllerIP, useLocalProxy);
        // Execute the converion request and log the status code
        try
        {
            // Main runs this before the delete step, so point 2 is still there.
            int progNo = 2;
            bridge.ProgramPoint.ConvertProgramPoint(progNo, Lanvilia.IR.PointConvertType.Abstract, Lanvilia.IR.PointConvertType.External, requestvalue);
            Console.WriteLine("Converted program pose");
            return bridge.StatusCode;
        }
        catch
        {
            Console.WriteLine($"Failed to convert program pose");
            return bridge.StatusCode;
        }
    }
}
