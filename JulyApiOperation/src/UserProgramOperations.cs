/*
 * Writes a user-command program as text, uploads it, passes it to BatchSetUserVariablePrograms,
 * prints the path of every program that call returns, and deletes the upload. The file manager
 * comes from FileManagerNewFactory with a default second argument and is disposed when the try
 * block ends. A failed upload returns its status at once, so the batch call and the delete are
 * skipped. On every other path, including an exception, which is printed in red, Run returns
 * StatusCode.OK.
 */
namespace JulyApiOperation;

using Lanvilia.IR;
using System;
using System.Linq;
using System.Text;

public class UserProgramOperations
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        Console.WriteLine(nameof(UserProgramOperations));

        try
        {
            using var fileManager = FileManagerNewFactory.CreateFileManager(controllerIP, default, useLocalProxy);
            var programName = "UserProg123";
            
            var contentBuilder = new StringBuilder();
            contentBuilder.AppendLine("; User program for robot operations");
            // DateTime.Now is formatted with the current culture, so the uploaded text changes on
            // every run and can differ between machines.
            contentBuilder.AppendLine("; Created: " + DateTime.Now);
            contentBuilder.AppendLine("");
            
            // These $ variables are assigned at the top of the program and reset to 0 and 100 in
            // the clean-up block at its end.
            contentBuilder.AppendLine("$USER_VAR = 42");
            contentBuilder.AppendLine("$SPEED_MODIFIER = 0.8");
            contentBuilder.AppendLine("");
            
            // Both PROMPT lines carry a leading semicolon, like the header remarks.
            contentBuilder.AppendLine(";PROMPT \"PLEASE INPUT WORK PIECE NUMBER :\", $USER_VAR");
            contentBuilder.AppendLine("$SPEED_OVERRIDE = $SPEED_MODIFIER * 100");
            contentBuilder.AppendLine("$OVERRIDE = $SPEED_OVERRIDE");
            contentBuilder.AppendLine("");
            
            contentBuilder.AppendLine("; Robot position definitions");
            contentBuilder.AppendLine("LOCATION user_start=POSITION 3624.48 -27.197 1074.48 68.716 88.103 68.846 /BASE /TOOL /ORI_TYPE=QUATERNION");
            contentBuilder.AppendLine("LOCATION user_pick=POSITION 2759.977 -1513.004 1026.598 177.018 -0.239 4.989 /BASE /TOOL /ORI_TYPE=QUATERNION");
            contentBuilder.AppendLine("LOCATION user_place=POSITION 1272.093 -1964.642 942.955 -121.433 -39.006 -107.346 /BASE /TOOL /ORI_TYPE=QUATERNION");
            contentBuilder.AppendLine("");
	    
            
            // The program branches on int_01: zero runs the four moves ending back at user_start,
            // and any other value waits on input 1 instead.
            contentBuilder.AppendLine("IF int_01 == 0 THEN"); 
	    contentBuilder.AppendLine("; Move sequence at modified speed");
            contentBuilder.AppendLine("MOVE JOINT VJ=5.00 LOCATION user_start"); 
	    contentBuilder.AppendLine("MOVE JOINT VJ=5.00 LOCATION user_pick");
            contentBuilder.AppendLine("MOVE JOINT VJ=5.00 LOCATION user_place");
            contentBuilder.AppendLine("MOVE JOINT VJ=5.00 LOCATION user_start");
            contentBuilder.AppendLine("ELSE");
            contentBuilder.AppendLine("; Wait for operator");
            contentBuilder.AppendLine("WAIT UNIT_ON.IN[1] 1"); // Wait for operator to press button
            contentBuilder.AppendLine("ENDIF");

            contentBuilder.AppendLine("");
            
            contentBuilder.AppendLine(";PROMPT \"DOORS ARE OPEN. CLOSE THEM WITHIN 10 SECONDS\"");
	    contentBuilder.AppendLine("WAIT UNIT_ON.IN[5] 1");
            contentBuilder.AppendLine("WAIT 10");
            contentBuilder.AppendLine("IF UNIT_ON.IN[5] THEN");
            // The doubled backslashes put the two-character sequences \r and \n into the program
            // text rather than real line breaks.
            contentBuilder.AppendLine("WRITE USER1(\"Doors closed in time, enable servo\\r\\n\")");
            contentBuilder.AppendLine("ELSE");
            contentBuilder.AppendLine("WRITE USER1(\"Doors closed not in time\\r\\n\")");
            contentBuilder.AppendLine("WAIT UNIT_ON.IN[1] 1");
            contentBuilder.AppendLine("ENDIF");

            contentBuilder.AppendLine("");
            
            contentBuilder.AppendLine("; Clean up variables");
            contentBuilder.AppendLine("$USER_VAR = 0");
            contentBuilder.AppendLine("$OVERRIDE = 100");
            contentBuilder.AppendLine("");
	    
            var program = Lanvilia.IR.Program.From("1",programName,ProgramType.UserCommand,contentBuilder.ToString());
            var statusCode = fileManager.CreateUploadTextFile(program, out _);
            if (statusCode != StatusCode.OK)
            {
                Console.ForegroundColor = ConsoleColor.Red; Console.WriteLine(program.GetFullPath()); Console.ResetColor();
                Console.WriteLine($"CreateUploadTextFile : {statusCode}");
                // Returning here means DeleteFile is never called for a failed upload.
                return statusCode;
            }

            // The collection expression passes a one-element array, and ToList runs the query
            // before printing.
            var notAssociateWithPrograms = fileManager.BatchSetUserVariablePrograms([program], out _).ToList();
            foreach (var notAssociateWithProgram in notAssociateWithPrograms)
            {
                Console.ForegroundColor = ConsoleColor.Blue; Console.WriteLine($"{notAssociateWithProgram.GetFullPath()}"); Console.ResetColor();
            }

            _ = fileManager.DeleteFile(program);
        }
        catch (Exception ex)
        {
            Console.ForegroundColor = ConsoleColor.Red; Console.WriteLine(ex); Console.ResetColor();
        }

        return StatusCode.OK;
    }

}
