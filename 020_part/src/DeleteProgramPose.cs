using Lanvilia.IR;

/// <summary>
/// Removes point 2, the same index the add, read and write steps use.
/// </summary>
public class DeleteProgramPose
{
    // Delete a single program pose point of program 0 index 1
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        // Create the IR object
        var bridge = new Bridge(controllerIP, useLocalProxy);

        // Create the get request and log the program pose returned
        try
        {
            int progNo = 2;
            // A missing point or a refused request lands in the catch, which reports failure
            // without rethrowing.
            bridge.ProgramPoint.DeleteProgramPoint(progNo);
            Console.WriteLine($"Deleted program pose");
            return bridge.StatusCode;
        }
        catch 
        {
            Console.WriteLine("Failed to delete program pose");
            return bridge.StatusCode;
        }
    }
}
