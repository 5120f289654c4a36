/*
 * Lists the files the controller holds in the temporary-file catalog and prints each one in blue.
 * Exceptions are printed in red, and Run returns StatusCode.OK regardless.
 */
namespace JulyApiOperation;

using Lanvilia.IR;
using System;
using System.Linq;

public class TmpFileOperations
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        Console.WriteLine(nameof(TmpFileOperations));

        try
        {
            using var fileManager = FileManagerFactory.CreateFileManager(controllerIP, useLocalProxy);

            // ToList collects the whole result before the loop prints anything.
            var foundFiles = fileManager.BatchGetFilesByFolder(FileCatalog.TmpFile, out _, KeepSubFolderStructure: false).ToList();
            foreach (var file in foundFiles)
            {
                Console.ForegroundColor = ConsoleColor.Blue; Console.WriteLine(file); Console.ResetColor();
            }
        }
        catch (Exception ex)
        {
            Console.ForegroundColor = ConsoleColor.Red; Console.WriteLine(ex); Console.ResetColor();
        }

        return StatusCode.OK;
    }

}
