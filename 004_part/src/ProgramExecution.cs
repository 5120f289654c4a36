/*
 * Connects to a controller and takes a user program through its lifecycle: upload a local XML
 * file, start it by name, list the running programs, pause, resume, stop, and finally delete it
 * from the controller. The steps depend on this order, since each acts on the program the previous
 * step left, and the first failed step returns its status at once. The finally block disconnects
 * on every path after a successful connect, and a disconnect error replaces only an OK result.
 * Exceptions, including the ones GetTestFilePath throws when it cannot resolve the source path,
 * become StatusCode.OtherReason.
 */
using Lanvilia.IR;
using Lanvilia.IR.Types;
using System.Diagnostics;

/// <summary>
/// 程序执行完整流程 - 包含文件上传、程序启动、程序管理等操作
/// Program Execution Complete Flow - Includes file upload, program start, program management operations
/// </summary>
public class ProgramExecution
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        var arm = new Arm(controllerIP, useLocalProxy);

        var status = arm.ConnectSync();
        Console.WriteLine(status != StatusCode.OK ? status.GetDescription() : "连接成功/Successfully connected.");
        if (status != StatusCode.OK)
        {
            return status;
        }
        try
        {
            Console.WriteLine("开始程序执行完整流程/Starting Program Execution Complete Flow");

            // 第1步：文件上传
            string testProgPath = GetTestFilePath("test_prog.xml");
            // programName is the uploaded file name without its extension; every later step
            // addresses the program by this name rather than by the local path.
            string programName = "test_prog";

            status = arm.FileManager.Upload(testProgPath, FileType.UserProgram, true);
            if (status == StatusCode.OK)
            {
                Console.WriteLine($"用户程序文件上传成功/User Program File Upload Success: {programName}");
            }
            else
            {
                Console.WriteLine("用户程序文件上传失败/User Program File Upload Failed: " + status.GetDescription());
                return status;
            }

            // 第2步：启动程序
            Thread.Sleep(3000);

            // The fixed sleeps before this and the following steps are 3 seconds, then 2 seconds
            // four times, which adds 11 seconds of waiting before the stop command.
            status = arm.Execution.Start(programName);
            if (status == StatusCode.OK)
            {
                Console.WriteLine($"程序启动成功/Program Started Successfully: {programName}");
            }
            else
            {
                Console.WriteLine("程序启动失败/Program Start Failed: " + status.GetDescription());
                return status;
            }

            // 第3步：获取运行程序列表
            Thread.Sleep(2000);

            (var programs, status) = arm.Execution.AllRunningPrograms();
            // AllRunningPrograms returns the collection and the status as a tuple, so programs is
            // read only after status is checked; each entry's key is printed as the program and
            // its value as its state.
            if (status == StatusCode.OK)
            {
                Console.WriteLine("获取运行程序列表成功/Get Running Programs List Success");
                Console.WriteLine($"运行程序数量/Running Programs Count: {programs.Count}");
                foreach (var kvp in programs)
                {
                    Console.WriteLine($"  程序/Program: {kvp.Key}, 状态/Status: {kvp.Value}");
                }
            }
            else
            {
                Console.WriteLine("获取运行程序列表失败/Get Running Programs List Failed: " + status.GetDescription());
                return status;
            }

            // 第4步：暂停程序
            Thread.Sleep(2000);

            status = arm.Execution.Pause(programName);
            if (status == StatusCode.OK)
            {
                Console.WriteLine($"程序暂停成功/Program Paused Successfully: {programName}");
            }
            else
            {
                Console.WriteLine("程序暂停失败/Program Pause Failed: " + status.GetDescription());
                return status;
            }

            // 第5步：恢复程序
            Thread.Sleep(2000);

            status = arm.Execution.Resume(programName);
            if (status == StatusCode.OK)
            {
                Console.WriteLine($"程序恢复成功/Program Resumed Successfully: {programName}");
            }
            else
            {
                Console.WriteLine("程序恢复失败/Program Resume Failed: " + status.GetDescription());
                return status;
            }

            // 第6步：停止程序
            Thread.Sleep(2000);

            status = arm.Execution.Stop(programName);
            if (status == StatusCode.OK)
            {
                Console.WriteLine($"程序停止成功/Program Stopped Successfully: {programName}");
            }
            else
            {
                Console.WriteLine("程序停止失败/Program Stop Failed: " + status.GetDescription());
                return status;
            }

            // 第7步：文件删除
            status = arm.FileManager.Delete(programName, FileType.UserProgram);
            // This check is reached only when every earlier step succeeded; any earlier failure
            // returns first, and the uploaded program is then left on the controller.
            if (status == StatusCode.OK)
            {
                Console.WriteLine($"用户程序文件删除成功/User Program File Delete Success: {programName}");
            }
            else
            {
                Console.WriteLine("用户程序文件删除失败/User Program File Delete Failed: " + status.GetDescription());
                return status;
            }

            Console.WriteLine("程序执行完整流程结束/Program Execution Complete Flow Test Completed");
        }
        catch (Exception ex)
        {
            Console.WriteLine($"执行过程中发生异常/Exception occurred during execution: {ex.Message}");
            status = StatusCode.OtherReason;
        }
        finally
        {
            var disconnectStatus = arm.Disconnect();

            if (disconnectStatus != StatusCode.OK)
            {
                Console.WriteLine(disconnectStatus.GetDescription());
                if (status == StatusCode.OK)
                    status = disconnectStatus;
            }
        }
        return status;
    }

    /// <summary>
    /// 获取测试文件路径/Get Test File Path
    /// 使用编译时源文件所在目录下的test_files目录/Uses the test_files folder next to the compile-time source file
    /// </summary>
    private static string GetTestFilePath(string fileName)
    {
        // 使用编译时路径（开发环境）
        var stackTrace = new StackTrace(true);
        // new StackTrace(true) captures file information, and frame 0 is this method itself, so
        // GetFileName gives the path of this source file as recorded at build time; it is null
        // when that debug information is unavailable, which triggers the exception below.
        var frame = stackTrace.GetFrame(0);
        var currentFile = frame?.GetFileName();

        if (string.IsNullOrEmpty(currentFile))
        {
            throw new InvalidOperationException("无法获取当前文件路径/Cannot get current file path");
        }

        // Path.GetDirectoryName returns null for a root path and an empty string when the path has
        // no directory part; the check below rejects both.
        var currentDir = Path.GetDirectoryName(currentFile);

        if (string.IsNullOrEmpty(currentDir))
        {
            throw new InvalidOperationException("无法获取当前目录路径/Cannot get current directory path");
        }

        var testFilesDir = Path.Combine(currentDir, "test_files");
        return Path.Combine(testFilesDir, fileName);
    }
}
