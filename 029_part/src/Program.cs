/*
 * Runs an interactive console menu that asks once for the controller IP and proxy type, then
 * repeatedly runs the signal read or write routine with those settings. Each routine opens and
 * closes its own connection and returns a StatusCode, which is printed as success or failure.
 * Choosing 0 runs both routines through RunAll, prints a tally and then exits. Any non-numeric or
 * unlisted choice also exits.
 */
using Lanvilia.IR;
using System;
using System.Collections.Generic;

class Program
{

    static void Main()
    {
        StatusCode statusCode = StatusCode.OK;
        // 获取控制器IP地址和代理类型
        Console.WriteLine("请输入控制器IP地址/Please enter controller IP address:");
        Console.WriteLine("直接回车使用默认值/Enter directly to use default value (默认/Default: 10.27.1.254)");
        string ipInput = Console.ReadLine();
        // An empty line, or null once input has ended, falls back to the built-in default address;
        // any other text is used as the address without checks.
        string controllerIP = string.IsNullOrEmpty(ipInput) ? "10.27.1.254" : ipInput;

        Console.WriteLine("请选择代理类型/Please select proxy type:");
        Console.WriteLine("1 - 本地控制器代理/Local controller proxy");
        Console.WriteLine("2 - 机器人内部代理/Robot internal proxy");
        Console.WriteLine("直接回车使用默认值/Enter directly to use default value (默认/Default: 本地控制器代理/Local controller proxy)");
        string proxyInput = Console.ReadLine();

        // 解析代理类型选择
        bool useLocalProxy = true;
        // Only a parsed number other than 1 switches to the robot internal proxy, so "2" and "7"
        // both select it. Empty or non-numeric input such as "a" keeps the local proxy.
        if (!string.IsNullOrEmpty(proxyInput))
        {
            if (int.TryParse(proxyInput, out int proxyType))
            {
                useLocalProxy = proxyType == 1;
            }
        }

        Console.WriteLine($"使用IP地址/Using IP: {controllerIP}");
        Console.WriteLine($"代理类型/Proxy type: {(useLocalProxy ? "本地控制器代理/Local controller proxy" : "机器人内部代理/Robot internal proxy")}");
        Console.WriteLine();

        while (true)
        {
            Console.WriteLine("输入要执行的代码序号/Enter the code number to execute：");
            Console.WriteLine("1 - ReadSignal（读取IO信号）");
            Console.WriteLine("2 - WriteSignal（写入IO信号）");
            Console.WriteLine("0 - 运行所有/Run all code");
            Console.WriteLine("其他/Other - 退出/Exit");
            // A non-numeric choice, including an empty line, ends the program instead of showing
            // the menu again.
            if (!int.TryParse(Console.ReadLine(), out int num))
            {
                Console.WriteLine("输入无效，程序退出/Invalid input. Exiting program.");
                return;
            }

            switch (num)
            {
                // Option 0 leaves the loop after one combined run and a key press, while options 1
                // and 2 return to the menu.
                case 0:
                    RunAll(controllerIP, useLocalProxy);
                    Console.WriteLine("按任意键退出/Press any key to exit...");
                    Console.ReadKey();
                    return; // 结束循环，退出程序
                case 1:
                    Console.WriteLine("读取IO信号/ReadSignal: ");
                    statusCode = ReadSignal.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(statusCode == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 2:
                    Console.WriteLine("写入IO信号/WriteSignal: ");
                    statusCode = WriteSignal.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(statusCode == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                default:
                    Console.WriteLine("未知输入，程序退出/Unknown input. Program exiting.");
                    return; // 结束循环，退出程序
            }
            Console.WriteLine();
        }
    }

    /// <summary>
    /// Runs both routines in a fixed order and always runs the write even if the read failed,
    /// collecting a description for each non-OK status. For example, a failed read and a successful
    /// write give a count of 2, one error and a single entry in the list.
    /// </summary>
    private static void RunAll(string controllerIP, bool useLocalProxy)
    {
        StatusCode statusCode = StatusCode.OK;
        List<string> errorFunctions = new List<string>();
        int executionCount = 0;
        int errorCount = 0;

        Console.WriteLine("按顺序运行所有函数/Run all functions in order:");
        statusCode = ReadSignal.Run(controllerIP, useLocalProxy);
        executionCount++;
        if (statusCode != StatusCode.OK)
        {
            errorFunctions.Add("读取IO信号/ReadSignal: " + statusCode.GetDescription());
            errorCount++;
        }

        statusCode = WriteSignal.Run(controllerIP, useLocalProxy);
        executionCount++;
        if (statusCode != StatusCode.OK)
        {
            errorFunctions.Add("写入IO信号/WriteSignal: " + statusCode.GetDescription());
            errorCount++;
        }

        Console.WriteLine($"运行所有函数完成，共运行 {executionCount} 个函数，错误 {errorCount} 个");
        Console.WriteLine($"All functions have been executed. A total of {executionCount} functions were run, with {errorCount} errors.");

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
