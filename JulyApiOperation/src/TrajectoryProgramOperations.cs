/*
 * Uploads a trajectory program made of trajectory settings plus a one-line body, then deletes it
 * from the controller. The settings carry one detail named BOX_TRACK_ATTD1, and the body's MOVE
 * TRACK line names the same detail. If the upload status is not OK, the program path and the
 * status are printed. Exceptions are printed in red, and Run returns StatusCode.OK on every path.
 */
namespace JulyApiOperation;

using Lanvilia.IR;
using System;
using System.Text;

public class TrajectoryProgramOperations
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        Console.WriteLine(nameof(TrajectoryProgramOperations));

        try
        {
            using var fileManager = FileManagerFactory.CreateFileManager(controllerIP, useLocalProxy);
            var programName = "TrajProg";
            
            
            // Only one detail is set: its SIMMR flag is off and its actual and measured position
            // and orientation fields are left null.
            var trajectoryInformation = new TrajectoryInformation()
            {
                InformationList = [new TrajectoryInformationDetail("BOX_TRACK_ATTD1")
                    {
                        LTC_DISTANCE = 3.25f,
                        CTC_DISTANCE = 0.56f,
                        DISCON_DIST = -1f,
                        POS_OFFSET = 5.6f,
                        NEG_OFFSET = 8.3f,
                        SIMMR = false,
                        ACTUAL_POSITION = null,
                        ACTUAL_ORIENT = null,
                        MEASURED_POSITION = null,
                        MEASURED_ORIENT = null
                    }]
            };

            var contentBuilder = new StringBuilder();
            contentBuilder.AppendLine($"MOVE TRACK BOX_TRACK_ATTD1");

            var trajectoryProgram = TrajectoryProgram.From(programName,ProgramType.Trajectory, trajectoryInformation,contentBuilder.ToString());

            var statusCode1 = fileManager.CreateUploadTextFile(trajectoryProgram, out _);
            if (statusCode1 != StatusCode.OK)
            {
                Console.ForegroundColor = ConsoleColor.Red; Console.WriteLine(trajectoryProgram.GetFullPath()); Console.ResetColor();
                Console.WriteLine($"CreateUploadTrajectoryProgram : {statusCode1}");
            }

            // This delete runs even after a failed upload, and its returned status is dropped.
            _ = fileManager.DeleteFile(trajectoryProgram);
        }
        catch (Exception ex)
        {
            Console.ForegroundColor = ConsoleColor.Red; Console.WriteLine(ex); Console.ResetColor();
        }

        return StatusCode.OK;
    }

}
