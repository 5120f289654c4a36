/*
 * Builds a three-point block-command program as text, uploads it to the given controller through a
 * file manager, and then deletes it again. Any upload status other than OK, or any exception, is
 * printed in red. The file manager is disposed when the try block ends. Run returns StatusCode.OK
 * on every path, so callers can't learn of failures from the return value.
 */
namespace JulyApiOperation;

using Lanvilia.IR;
using System;
using System.Text;

public class BlockProgramOperations
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        Console.WriteLine(nameof(BlockProgramOperations));

        try
        {
            using var fileManager = FileManagerFactory.CreateFileManager(controllerIP, useLocalProxy);
            var programName = "BlkProg123";
            var contentBuilder = new StringBuilder();
            // Each location is declared before the MOVE JOINT line that names it, and AppendLine
            // ends every line with Environment.NewLine.
            contentBuilder.AppendLine($"LOCATION saved_for_retrieval_1=POSITION 3624.48 -27.197 1074.48 68.716 88.103 68.846 /BASE /TOOL /ORI_TYPE=QUATERNION");
            contentBuilder.AppendLine($"MOVE JOINT VJ=5.00 LOCATION saved_for_retrieval_1");
            contentBuilder.AppendLine($"LOCATION position_1=POSITION 2759.977 -1513.004 1026.598 177.018 -0.239 4.989 /BASE /TOOL /ORI_TYPE=QUATERNION");
            contentBuilder.AppendLine($"MOVE JOINT VJ=5.00 LOCATION position_1");
            contentBuilder.AppendLine($"LOCATION position_2=POSITION 1272.093 -1964.642 942.955 -121.433 -39.006 -107.346 /BASE /TOOL /ORI_TYPE=QUATERNION");
            contentBuilder.AppendLine($"MOVE JOINT VJ=5.00 LOCATION position_2");

            var program = Lanvilia.IR.Program.From("1",programName,ProgramType.BlockCommand,contentBuilder.ToString());

            var statusCode = fileManager.CreateUploadTextFile(program, out _);
            if (statusCode != StatusCode.OK)
            {
                Console.ForegroundColor = ConsoleColor.Red; Console.WriteLine(program.GetFullPath()); Console.ResetColor();
                Console.WriteLine($"CreateUploadTextFile : {statusCode}");
            }

            // This delete runs whether or not the upload succeeded, and its returned status is
            // discarded.
            _ = fileManager.DeleteFile(program);
        }
        catch (Exception ex)
        {
            Console.ForegroundColor = ConsoleColor.Red; Console.WriteLine(ex); Console.ResetColor();
        }

        return StatusCode.OK;
    }

}
