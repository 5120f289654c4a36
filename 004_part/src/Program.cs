/*
 * Asks on the console for a controller address and a proxy mode, then loops over a menu that runs
 * ProgramExecution.Run or ExecuteBasScript.Run with those same settings. Each flow opens and
 * closes its own connection, so the menu can run them again and again without shared connection
 * state. Choosing 0 hands off to RunAll, which runs both in sequence and prints a summary, after
 * which the program waits for a key and ends. An unparsed or unlisted choice ends the program at
 * once.
 */
using Lanvilia.IR;
using System.Collections.Generic;

/// <summary>
/// 执行单元程序 - Lanvilia IR SDK 使用示例
///
/// 此程序展示了如何使用 Lanvilia.IR SDK 执行各种程序操作，包括：
/// - PC机器人连接管理
/// - 程序执行
/// - 程序状态查询
///
/// Execution Unit Program - Lanvilia IR SDK Usage Example
///
/// This program demonstrates how to use Lanvilia.IR SDK to execute various program operations, including:
/// - PC robot connection management
/// - Program execution
/// - Program status query
/// </summary>
internal class Program
{
    /// <summary>
    /// 主程序入口/Main Program Entry Point
    /// </summary>
    static void Main()
    {
        StatusCode status = StatusCode.OK;

        Console.WriteLine("请输入控制器IP地址/Please enter controller IP address:");
        Console.WriteLine("直接回车使用默认值/Enter directly to use default value (默认/Default: 10.27.1.254)");

        string? ipInput = Console.ReadLine();
        // An empty line, or end of input which yields null, falls back to the built-in default
        // address; any other text is used exactly as typed, without validation.
        string controllerIP = string.IsNullOrEmpty(ipInput) ? "10.27.1.254" : ipInput;

        Console.WriteLine("请选择代理类型/Please select proxy type:");
        Console.WriteLine("1 - 本地控制器代理/Local controller proxy");
        Console.WriteLine("2 - 机器人内部代理/Robot internal proxy");
        Console.WriteLine("直接回车使用默认值/Enter directly to use default value (默认/Default: 本地控制器代理/Local controller proxy)");

        string? proxyInput = Console.ReadLine();
        bool useLocalProxy = true;

        // Only a parsed 1 keeps the local proxy. Any other number, such as 2 or 7, selects the
        // robot's internal proxy, while empty or non-numeric input leaves the local default in
        // place.
        if (!string.IsNullOrEmpty(proxyInput))
        {
            if (int.TryParse(proxyInput, out int proxyChoice))
            {
                useLocalProxy = (proxyChoice == 1);
            }
        }

        Console.WriteLine($"使用IP地址/Using IP: {controllerIP}");
        Console.WriteLine($"代理类型/Proxy type: {(useLocalProxy ? "本地控制器代理/Local controller proxy" : "机器人内部代理/Robot internal proxy")}");
        Console.WriteLine();

        while (true)
        {
            Console.WriteLine("输入要执行的代码序号/Enter the code number to execute：");
            Console.WriteLine("1 - ProgramExecution（程序执行完整流程）");
            Console.WriteLine("2 - ExecuteBasScript（执行Bas脚本程序）");

            Console.WriteLine("0 - 运行所有/Run all code");
            Console.WriteLine("其他/Other - 退出/Exit");

            // Non-numeric input ends the program here, whereas an unlisted number such as 5
            // reaches the default case and ends it there.
            if (!int.TryParse(Console.ReadLine(), out int choice))
            {
                Console.WriteLine("输入无效，程序退出/Invalid input. Exiting program.");
                return;
            }

            switch (choice)
            {


                case 0:
                    RunAll(controllerIP, useLocalProxy);
                    Console.WriteLine("按任意键退出/Press any key to exit...");
                    Console.ReadKey();
                    return;
                case 1:
                    Console.WriteLine("程序执行完整流程/ProgramExecution: ");
                    // Only success or failure is shown here; on most failures the called flow has
                    // already printed the detailed description.
                    status = ProgramExecution.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(status == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 2:
                    Console.WriteLine("执行Bas脚本/ExecuteBasScript: ");
                    status = ExecuteBasScript.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(status == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                default:
                    Console.WriteLine("未知输入，程序退出/Unknown input. Program exiting.");
                    return;
            }
            Console.WriteLine();
        }
    }
    /// <summary>
    /// Runs both flows one after the other even when the first fails, counting each run and
    /// collecting a labeled description for each non-OK status. errorCount always equals the number
    /// of entries in ErrorFunctions, and totalFunctionsRun ends at 2. With one failure, the summary
    /// reads 2 run with 1 error and lists that one entry.
    /// </summary>
    static void RunAll(string controllerIP, bool useLocalProxy)
    {
        StatusCode status = StatusCode.OK;
        List<string> ErrorFunctions = new List<string>();
        int totalFunctionsRun = 0;
        int errorCount = 0;

        Console.WriteLine("按顺序运行所有函数/Run all functions in order:");

        status = ProgramExecution.Run(controllerIP, useLocalProxy);
        totalFunctionsRun++;
        if (status != StatusCode.OK)
        {
            ErrorFunctions.Add($"程序执行完整流程/ProgramExecution: {status.GetDescription()}");
            errorCount++;
        }

        status = ExecuteBasScript.Run(controllerIP, useLocalProxy);
        totalFunctionsRun++;
        if (status != StatusCode.OK)
        {
            ErrorFunctions.Add($"执行Bas脚本/ExecuteBasScript: {status.GetDescription()}");
            errorCount++;
        }

        Console.WriteLine($"运行所有函数完成，共运行 {totalFunctionsRun} 个函数，错误 {errorCount} 个");
        Console.WriteLine($"All functions have been executed. A total of {totalFunctionsRun} functions were run, with {errorCount} errors.");

        if (errorCount > 0)
        {
            Console.WriteLine("运行错误函数列表：");
            Console.WriteLine("List of functions with errors:");
            foreach (var func in ErrorFunctions)
            {
                Console.WriteLine(func);
            }
        }
        else
        {
            Console.WriteLine("所有函数运行成功");
            Console.WriteLine("All functions executed successfully.");
        }
    }
}
