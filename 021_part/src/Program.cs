/*
 * Collects the controller IP address and proxy choice once, then runs a console menu that
 * dispatches to the four file-operation demos, each of which connects and disconnects its own Arm.
 * Options 1 to 4 run one demo and return to the menu. Option 0 runs all four through RunAll and
 * then ends the program. Any other number or non-numeric input also ends it.
 */
using System;
using System.Collections.Generic;

using Lanvilia.IR;

/// <summary>
/// 程序入口，提供菜单选择进入各示例模块。
/// Program entry point, provides menu selection for various example modules.
/// </summary>
class Program
{
    /// <summary>
    /// 程序入口方法。
    /// Program entry point method.
    /// </summary>
    static void Main()
    {
        // This status is read only for the success or failure message, and each case that reads it
        // assigns it first, so the initial OK is never shown.
        StatusCode statusCode = StatusCode.OK;
        Console.WriteLine("请输入控制器IP地址/Please enter controller IP address:");
        Console.WriteLine("直接回车使用默认值/Enter directly to use default value (默认/Default: 10.27.1.254)");
        string ipInput = Console.ReadLine();
        // An empty line, or null at end of input, selects the default address; whitespace is not
        // trimmed, so a line of spaces is passed on as the IP.
        string controllerIP = string.IsNullOrEmpty(ipInput) ? "10.27.1.254" : ipInput;
        // 获取代理类型
        Console.WriteLine("请选择代理类型/Please select proxy type:");
        Console.WriteLine("1 - 本地控制器代理/Local controller proxy");
        Console.WriteLine("2 - 机器人内部代理/Robot internal proxy");
        Console.WriteLine("直接回车使用默认值/Enter directly to use default value (默认/Default: 本地控制器代理/Local controller proxy)");
        string proxyInput = Console.ReadLine();
        // Local proxy stays selected for empty or non-numeric input; only a parsed integer changes
        // it.
        bool useLocalProxy = true;
        if (!string.IsNullOrEmpty(proxyInput))
        {
            if (int.TryParse(proxyInput, out int proxyType))
            {
                // Any integer other than 1 selects the robot internal proxy, so "2" and also "7"
                // both give false.
                useLocalProxy = (proxyType == 1);
            }
        }
        Console.WriteLine("使用IP地址/Using IP: " + controllerIP);
        Console.WriteLine("代理类型/Proxy type: " + (useLocalProxy ? "本地控制器代理/Local controller proxy" : "机器人内部代理/Robot internal proxy"));
        Console.WriteLine();

        while (true)
        {
            Console.WriteLine("输入要执行的代码序号/Enter the code number to execute：");
            Console.WriteLine("1 - UserProgramOperations（用户程序文件操作）");
            Console.WriteLine("2 - BlockProgramOperations（积木块程序文件操作）");
            Console.WriteLine("3 - TmpFileOperations（临时文件操作）");
            Console.WriteLine("4 - TrajectoryProgramOperations（轨迹程序文件操作）");
            Console.WriteLine("0 - 运行所有/Run all code");
            Console.WriteLine("其他/Other - 退出/Exit");

            // An empty line, letters, or end of input fail to parse and leave the loop at once,
            // without running any demo.
            if (!int.TryParse(Console.ReadLine(), out int input))
            {
                Console.WriteLine("输入无效，程序退出/Invalid input. Exiting program.");
                break;
            }

            switch (input)
            {
                // After running everything the program waits for a key, and the check below then
                // breaks out of the loop instead of showing the menu again.
                case 0:
                    // 运行所有操作，统计运行函数的数量和错误数量
                    RunAll(controllerIP, useLocalProxy);
                    Console.WriteLine("按任意键退出/Press any key to exit...");
                    Console.ReadKey();
                    break;
                case 1:
                    Console.WriteLine("用户程序文件操作/UserProgramOperations: ");
                    statusCode = UserProgramOperations.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(statusCode == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 2:
                    Console.WriteLine("积木块程序文件操作/BlockProgramOperations: ");
                    statusCode = BlockProgramOperations.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(statusCode == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 3:
                    Console.WriteLine("临时文件操作/TmpFileOperations: ");
                    statusCode = TmpFileOperations.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(statusCode == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 4:
                    Console.WriteLine("轨迹程序文件操作/TrajectoryProgramOperations: ");
                    statusCode = TrajectoryProgramOperations.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(statusCode == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                default:
                    Console.WriteLine("未知输入，程序退出/Unknown input. Program exiting.");
                    break;
            }

            // Only 1 to 4 return to the menu; 0, negative numbers such as -1, and values such as 5
            // all exit.
            if (input == 0 || input < 1 || input > 4)
            {
                // 如果input为0或未知输入，则退出程序，否则返回循环
                break;
            }
            // 输出空行，方便排版
            Console.WriteLine();
        }
    }

    /// <summary>
    /// Runs the four demos in a fixed order, records a labelled description for each one whose
    /// status is not OK, and prints a summary count followed by those descriptions.
    /// </summary>
    static void RunAll(string controllerIP, bool useLocalProxy)
    {
        StatusCode statusCode = StatusCode.OK;
        List<string> errorFunctions = new List<string>();
        int totalFunctions = 0;
        int errorCount = 0;

        Console.WriteLine("按顺序运行所有函数/Run all functions in order:");

        // 运行所有函数
        statusCode = UserProgramOperations.Run(controllerIP, useLocalProxy);
        totalFunctions++;
        if (statusCode != StatusCode.OK)
        {
            errorFunctions.Add("用户程序文件操作/UserProgramOperations: " + statusCode.GetDescription());
            errorCount++;
        }
        // A failing module does not stop the sequence; because each Run opens and closes its own
        // connection, the next module starts without depending on the state left by the previous
        // one.
        statusCode = BlockProgramOperations.Run(controllerIP, useLocalProxy);
        totalFunctions++;
        if (statusCode != StatusCode.OK)
        {
            errorFunctions.Add("积木块程序文件操作/BlockProgramOperations: " + statusCode.GetDescription());
            errorCount++;
        }
        statusCode = TmpFileOperations.Run(controllerIP, useLocalProxy);
        totalFunctions++;
        if (statusCode != StatusCode.OK)
        {
            errorFunctions.Add("临时文件操作/TmpFileOperations: " + statusCode.GetDescription());
            errorCount++;
        }
        statusCode = TrajectoryProgramOperations.Run(controllerIP, useLocalProxy);
        totalFunctions++;
        if (statusCode != StatusCode.OK)
        {
            errorFunctions.Add("轨迹程序文件操作/TrajectoryProgramOperations: " + statusCode.GetDescription());
            errorCount++;
        }
        // The total here is always 4, and the error count equals the number of entries in
        // errorFunctions; if only the block demo fails, the summary prints 4 and 1 and then lists
        // that one line.
        Console.WriteLine($"运行所有函数完成，共运行 {totalFunctions} 个函数，错误 {errorCount} 个");
        Console.WriteLine($"All functions have been executed. A total of {totalFunctions} functions were run, with {errorCount} errors.");
        if (errorCount > 0)
        {
            Console.WriteLine("运行错误函数列表：");
            Console.WriteLine("List of functions with errors:");
            foreach (string functionName in errorFunctions)
            {
                Console.WriteLine(functionName);
            }
        }
        else
        {
            Console.WriteLine("所有函数运行成功");
            Console.WriteLine("All functions executed successfully.");
        }
    }
}
