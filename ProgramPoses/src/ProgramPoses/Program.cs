/*
 * Interactive console driver for the program-pose examples. It reads the controller address and
 * proxy choice, connects once, and uploads test_files/test_prog.xml as a user program. It then
 * loops on a numeric menu that dispatches to the Run methods of the six example classes. The main
 * connection stays open while each Run call opens and closes its own Arm connection with the same
 * address and proxy setting. Every way out of the menu deletes the uploaded "test_prog" program
 * and disconnects. RunAll calls the same six examples in a fixed order and prints a failure
 * summary.
 */
using Lanvilia.IR;
using Lanvilia.IR.Types;
using System.Diagnostics;

namespace ProgramPoses;

class Program
{
    static void Main()
    {
        // sc is overwritten by the upload, by each menu choice and by the final delete. Because
        // Main is void, it is only printed and never returned.
        StatusCode sc = StatusCode.OK;

        // 用户输入参数 / User input parameters
        Console.WriteLine("请输入控制器IP地址/Please enter controller IP address:");
        Console.WriteLine("直接回车使用默认值/Enter directly to use default value (默认/Default: 10.27.1.254)");
        string? inputIp = Console.ReadLine();
        
        // An empty line, or the null that Console.ReadLine gives at end of input, selects the
        // default address. Any other text is used exactly as typed, with no validation.
        string controllerIP = string.IsNullOrEmpty(inputIp) ? "10.27.1.254" : inputIp;

        // 询问代理类型 / Ask for proxy type
        Console.WriteLine("请选择代理类型/Please select proxy type:");
        Console.WriteLine("1 - 本地控制器代理/Local controller proxy");
        Console.WriteLine("2 - 机器人内部代理/Robot internal proxy");
        Console.WriteLine("直接回车使用默认值/Enter directly to use default value (默认/Default: 本地控制器代理/Local controller proxy)");
        string? proxyChoice = Console.ReadLine();

        // Only the integer 1 keeps the local proxy. Any other integer, such as 2 or 7, selects the
        // robot's internal proxy, while empty or non-numeric input like "abc" leaves the default
        // true.
        bool useLocalProxy = true;
        if (!string.IsNullOrEmpty(proxyChoice))
        {
            if (int.TryParse(proxyChoice, out int choice))
            {
                useLocalProxy = choice == 1;
            }
        }
        
        // 显示参数 / Show parameters
        Console.WriteLine($"使用IP地址/Using IP: {controllerIP}");
        Console.WriteLine($"代理类型/Proxy type: {(useLocalProxy ? "本地控制器代理/Local controller proxy" : "机器人内部代理/Robot internal proxy")}");
        Console.WriteLine();

        // This connection is used only to upload and later delete the test program; every example
        // opens its own connection.
        Arm arm = new(controllerIP, useLocalProxy);
        StatusCode connectionStatus = arm.ConnectSync();
        Console.WriteLine(connectionStatus != StatusCode.OK ? connectionStatus.GetDescription() : "连接成功/Successfully connected.");
        if (connectionStatus != StatusCode.OK) return;

        // GetTestFilePath can throw InvalidOperationException, which is not caught here and ends
        // Main.
        string path = GetTestFilePath("test_prog.xml");
        // destName is used only for messages and the later Delete calls, so it has to match the
        // "test_prog" project name that every example works on.
        string destName = "test_prog";
        sc = arm.FileManager.Upload(path, FileType.UserProgram, true);
        if (sc == StatusCode.OK)
            Console.WriteLine($"用户程序文件上传成功/User Program File Upload Success: {destName}");
        else
        {
            Console.WriteLine($"用户程序文件上传失败/User Program File Upload Failed: {sc.GetDescription()}");
            // When the upload fails, nothing needs deleting, so the driver only disconnects and
            // exits.
            arm.Disconnect();
            return;
        }

        // Each pass runs one example and shows the menu again. Only non-numeric input, 0 or an
        // unlisted number leaves the loop.
        while (true)
        {
            Console.WriteLine("输入要执行的代码序号/Enter the code number to execute：");
            // 显示函数选项 / Display function options
            Console.WriteLine("1 - ReadProgramPose（读取程序位姿点）");
            Console.WriteLine("2 - WriteProgramPose（写入程序位姿点）");
            Console.WriteLine("3 - AddProgramPose（添加程序位姿点）");
            Console.WriteLine("4 - DeleteProgramPose（删除程序位姿点）");
            Console.WriteLine("5 - ReadAllProgramPoses（读取所有程序位姿点）");
            Console.WriteLine("6 - ConvertProgramPose（转换程序位姿点）");
            Console.WriteLine("0 - 运行所有/Run all code");
            Console.WriteLine("其他/Other - 退出/Exit");
            // Non-numeric input deletes the uploaded program, disconnects and exits.
            if (!int.TryParse(Console.ReadLine(), out int option))
            {
                Console.WriteLine("输入无效，程序退出/Invalid input. Exiting program.");
                arm.FileManager.Delete(destName, FileType.UserProgram);
                arm.Disconnect();
                return;
            }

            switch (option)
            {
                case 0:
                    // Run-all then deletes the uploaded program and disconnects.
                    RunAll(controllerIP, useLocalProxy);
                    arm.FileManager.Delete(destName, FileType.UserProgram);
                    arm.Disconnect();
                    Console.WriteLine("按任意键退出/Press any key to exit...");
                    Console.ReadKey();
                    return;
                // Options 1 to 6 each print whether the example returned OK, then fall through to
                // the blank line and the next menu.
                case 1:
                    Console.WriteLine($"读取程序位姿点/ReadProgramPose: ");
                    sc = ReadProgramPose.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(sc == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 2:
                    Console.WriteLine($"写入程序位姿点/WriteProgramPose: ");
                    sc = WriteProgramPose.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(sc == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 3:
                    Console.WriteLine($"添加程序位姿点/AddProgramPose: ");
                    sc = AddProgramPose.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(sc == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 4:
                    Console.WriteLine($"删除程序位姿点/DeleteProgramPose: ");
                    sc = DeleteProgramPose.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(sc == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 5:
                    Console.WriteLine($"读取所有程序位姿点/ReadAllProgramPoses: ");
                    sc = ReadAllProgramPoses.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(sc == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 6:
                    Console.WriteLine($"转换程序位姿点/ConvertProgramPose: ");
                    sc = ConvertProgramPose.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(sc == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                default:
                    Console.WriteLine("未知输入，程序退出/Unknown input. Program exiting.");
                    // An unknown numeric option deletes the uploaded program and then disconnects.
                    sc = arm.FileManager.Delete(destName, FileType.UserProgram);
                    if (sc == StatusCode.OK)
                        Console.WriteLine($"用户程序文件删除成功/User Program File Delete Success: {destName}");
                    else
                    {
                        // When the delete fails, the driver disconnects without checking that
                        // result and exits at once.
                        Console.WriteLine($"用户程序文件删除失败/User Program File Delete Failed: {sc.GetDescription()}");
                        arm.Disconnect();
                        return;
                    }

                    // 断开连接 / Disconnect
                    connectionStatus = arm.Disconnect();
                    if (connectionStatus != StatusCode.OK)
                    {
                        Console.WriteLine(connectionStatus.GetDescription());
                        if (sc == StatusCode.OK) sc = connectionStatus;
                    }
                    return;
            }
            // A blank line separates one example's output from the next menu.
            Console.WriteLine();
        }
    }
    
    /// <summary>
    /// 按顺序运行所有函数/Run all functions in order
    /// </summary>
    /// <param name="controllerIP">控制器IP地址/Controller IP Address</param>
    /// <param name="useLocalProxy">localhost控制器代理还是机器人的内部代理/localhost controller proxy or Robot internal proxy</param>
    private static void RunAll(string controllerIP, bool useLocalProxy)
    {
        // Runs the six examples in menu order, each with its own connection, and a failure is
        // recorded while the next example still runs. The order matters for pose 3: AddProgramPose
        // inserts it and DeleteProgramPose then removes it.
        StatusCode sc = StatusCode.OK;
        List<string> errorFunctions = new List<string>();
        // totalFunctions is incremented after every call, so it ends at 6. errorCount is raised
        // together with each errorFunctions.Add, so it always equals errorFunctions.Count.
        int totalFunctions = 0;
        int errorCount = 0;
        
        Console.WriteLine("按顺序运行所有函数/Run all functions in order:");
        
        // 按顺序运行各个函数 / Run all functions in order
        sc = ReadProgramPose.Run(controllerIP, useLocalProxy);
        totalFunctions++;
        if (sc != StatusCode.OK) { errorFunctions.Add($"读取程序位姿点/ReadProgramPose: {sc.GetDescription()}"); errorCount++; }

        sc = WriteProgramPose.Run(controllerIP, useLocalProxy);
        totalFunctions++;
        if (sc != StatusCode.OK) { errorFunctions.Add($"写入程序位姿点/WriteProgramPose: {sc.GetDescription()}"); errorCount++; }

        sc = AddProgramPose.Run(controllerIP, useLocalProxy);
        totalFunctions++;
        if (sc != StatusCode.OK) { errorFunctions.Add($"添加程序位姿点/AddProgramPose: {sc.GetDescription()}"); errorCount++; }

        sc = DeleteProgramPose.Run(controllerIP, useLocalProxy);
        totalFunctions++;
        if (sc != StatusCode.OK) { errorFunctions.Add($"删除程序位姿点/DeleteProgramPose: {sc.GetDescription()}"); errorCount++; }

        sc = ReadAllProgramPoses.Run(controllerIP, useLocalProxy);
        totalFunctions++;
        if (sc != StatusCode.OK) { errorFunctions.Add($"读取所有程序位姿点/ReadAllProgramPoses: {sc.GetDescription()}"); errorCount++; }

        sc = ConvertProgramPose.Run(controllerIP, useLocalProxy);
        totalFunctions++;
        if (sc != StatusCode.OK) { errorFunctions.Add($"转换程序位姿点/ConvertProgramPose: {sc.GetDescription()}"); errorCount++; }
        
        // For example, if only Add and Delete fail, this prints 6 functions with 2 errors,
        // followed by those two entries with their status descriptions.
        Console.WriteLine($"运行所有函数完成，共运行 {totalFunctions} 个函数，错误 {errorCount} 个");
        Console.WriteLine($"All functions have been executed. A total of {totalFunctions} functions were run, with {errorCount} errors.");
        
        if (errorCount > 0)
        {
            Console.WriteLine("运行错误函数列表：");
            Console.WriteLine("List of functions with errors:");
            foreach (string errorFunction in errorFunctions)
            {
                Console.WriteLine(errorFunction);
            }
        }
        else
        {
            Console.WriteLine("所有函数运行成功");
            Console.WriteLine("All functions executed successfully.");
        }
    }
    
    // 获取测试文件路径 / Get test file path
    private static string GetTestFilePath(string fileName)
    {
        // 获取当前源文件路径 / Get path of the current source file
        string? assemblyLocation = new StackTrace(true).GetFrame(0)?.GetFileName();
        
        // Frame 0 is this method itself, so the file name is this source file's path as recorded
        // in the debug symbols. Without symbol information, GetFileName returns null and the
        // method throws.
        if (string.IsNullOrEmpty(assemblyLocation))
        {
            throw new InvalidOperationException("无法获取当前文件路径/Cannot get current file path");
        }
        
        // 获取当前文件所在目录 / Get directory of the current file
        string? currentDirectory = Path.GetDirectoryName(assemblyLocation);
        
        if (string.IsNullOrEmpty(currentDirectory))
        {
            throw new InvalidOperationException("无法获取当前目录路径/Cannot get current directory path");
        }
        
        // 构建test_files目录的路径 / Build the path to test_files directory
        string testFilesPath = Path.Combine(currentDirectory, "test_files");
        
        // 构建文件完整路径 / Build the complete file path
        string filePath = Path.Combine(testFilesPath, fileName);
        
        // The result is the source file's directory, then test_files, then fileName. Whether that
        // file exists is not checked here.
        return filePath;
    }
}
