using Lanvilia.IR;

/// <summary>
/// This tutorial program can
/// a) Add a PP
/// b) Read a PP
/// c) Write a PP
/// d) Delete a PP
/// e) Convert a PP
/// f) Read all PPs
/// </summary>
class Program
{

    /// <summary>
    /// The steps run in a fixed order against one controller, so each step sees what the one before
    /// it left: the point is added, read, overwritten, converted, then deleted, and the list is
    /// read last.
    /// </summary>
    static void Main()
    {
        var controllerIP = "127.0.0.1"; // Replace with the controller's actual IP
        AddProgramPose.Run(controllerIP);
        ReadProgramPose.Run(controllerIP);
        WriteProgramPose.Run(controllerIP);
        ConvertProgramPose.Run(controllerIP);
        DeleteProgramPose.Run(controllerIP);
        ReadAllProgramPoses.Run(controllerIP);
    }
}
