/*
 * A console entry point that asks for a controller IP and a proxy type, then offers a menu. The
 * menu runs the offline trajectory flow once, or through RunAll, which adds failures to a summary.
 */
using System;
using System.Collections.Generic;
using Lanvilia.IR;

/// <summary>
/// 离线轨迹代码参考示例
/// </summary>
internal class Program
{
    private static void Main()
    {
        var statusCode = StatusCode.OK;
        
        // 用户可输入IP地址
        Console.WriteLine("请输入控制器IP地址/Please enter controller IP address:");
        Console.WriteLine("直接回车使用默认值/Enter directly to use default value (默认/Default: 10.27.1.254)");

        var input = Console.ReadLine();
        // Only an empty line or end of input picks the default address. Any other text, even
        // spaces, is used exactly as entered.
        var controllerIP = string.IsNullOrEmpty(input) ? "10.27.1.254" : input;
        
        // 询问使用哪种代理
        Console.WriteLine("请选择代理类型/Please select proxy type:");
        Console.WriteLine("1 - 本地控制器代理/Local controller proxy");
        Console.WriteLine("2 - 机器人内部代理/Robot internal proxy");
        Console.WriteLine("直接回车使用默认值/Enter directly to use default value (默认/Default: 本地控制器代理/Local controller proxy)");

        var proxyInput = Console.ReadLine();
        var useLocalProxy = true; // 默认使用本地控制器代理
        if (!string.IsNullOrEmpty(proxyInput))
        {
            // Any integer other than 1 selects the robot internal proxy, so "2" and "7" do the
            // same thing. Text that is not a number keeps the local proxy.
            if (int.TryParse(proxyInput, out int proxyChoice))
            {
                useLocalProxy = (proxyChoice == 1);
            }
        }
        
        Console.WriteLine("使用IP地址/Using IP: " + controllerIP);
        Console.WriteLine("代理类型/Proxy type: " + (useLocalProxy ? "本地控制器代理/Local controller proxy" : "机器人内部代理/Robot internal proxy"));
        Console.WriteLine();

        // Option 1 can be chosen again and again with the same IP and proxy. Option 0 ends after
        // its summary, and any other number or input that is not a number ends the program.
        while (true)
        {
            Console.WriteLine("输入要执行的代码序号/Enter the code number to execute：");
            Console.WriteLine("1 - OfflineTrajectory（离线轨迹完整流程）");
            Console.WriteLine("0 - 运行所有/Run all code");
            Console.WriteLine("其他/Other - 退出/Exit");

            if (!int.TryParse(Console.ReadLine(), out var input1))
            {
                Console.WriteLine("输入无效，程序退出/Invalid input. Exiting program.");
                return;
            }

            switch (input1)
            {
                case 0:
                    // 运行所有
                    RunAll(controllerIP, useLocalProxy);
                    Console.WriteLine("按任意键退出/Press any key to exit...");
                    Console.ReadKey();
                    return;
                case 1:
                    Console.WriteLine("离线轨迹完整流程/OfflineTrajectory: ");
                    // The result only chooses between the success and failure messages; a failure
                    // does not end the loop.
                    statusCode = OfflineTrajectory.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(statusCode == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                default:
                    Console.WriteLine("未知输入，程序退出/Unknown input. Program exiting.");
                    return;
            }
            Console.WriteLine();
        }
    }

    /// <summary>
    /// Runs each flow once and collects a description of every non-OK status. With the single flow
    /// here, functionCount ends at 1 and errorCount at 0 or 1.
    /// </summary>
    private static void RunAll(string controllerIP, bool useLocalProxy)
    {
        var statusCode = StatusCode.OK;
        var errorFunctions = new List<string>();
        int functionCount = 0;
        int errorCount = 0;
        
        Console.WriteLine("按顺序运行所有函数/Run all functions in order:");

        // 离线轨迹完整流程测试
        statusCode = OfflineTrajectory.Run(controllerIP, useLocalProxy);
        functionCount++;
        if (statusCode != StatusCode.OK)
        {
            // Each entry pairs the flow name with its StatusCode description, so the summary shows
            // why the flow failed.
            errorFunctions.Add($"离线轨迹完整流程/OfflineTrajectory: {statusCode.GetDescription()}");
            errorCount++;
        }

        // 汇总结果
        Console.WriteLine($"运行所有函数完成，共运行 {functionCount} 个函数，错误 {errorCount} 个");
        Console.WriteLine($"All functions have been executed. A total of {functionCount} functions were run, with {errorCount} errors.");
        
        if (errorCount > 0)
        {
            Console.WriteLine("运行错误函数列表：");
            Console.WriteLine("List of functions with errors:");
            foreach (var error in errorFunctions)
            {
                Console.WriteLine(error);
            }
        }
        else
        {
            Console.WriteLine("所有函数运行成功");
            Console.WriteLine("All functions executed successfully.");
        }
    }
}
