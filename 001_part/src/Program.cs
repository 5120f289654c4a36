/*
 * Console menu that asks once for a controller address and a proxy type, then keeps running one of
 * the three alarm examples chosen by number until the input is not a known choice. Each example
 * gets the same address and proxy flag and opens and closes its own connection, so runs do not
 * depend on each other. Option 0 runs all three through RunAll, which tallies failures, and then
 * ends the program after a key press.
 */
using System;
using System.Collections.Generic;
using Lanvilia.IR;

class Program
{
    static void Main()
    {
        StatusCode status = StatusCode.OK;

        // 获取用户输入的IP，如果为空则使用默认值 / Get user input IP, use default value if empty
        Console.WriteLine("请输入控制器IP地址/Please enter controller IP address:");
        Console.WriteLine("直接回车使用默认值/Enter directly to use default value (默认/Default: 10.27.1.254)");
        string userIP = Console.ReadLine();
        // An empty line, or null at end of input, falls back to the built-in default address. Any
        // other text is used exactly as typed.
        string controllerIP = string.IsNullOrEmpty(userIP) ? "10.27.1.254" : userIP; // 根据实际情况修改默认值 / Modify default value according to actual situation

        // 获取使用哪个代理 / Get which proxy to use
        Console.WriteLine("请选择代理类型/Please select proxy type:");
        Console.WriteLine("1 - 本地控制器代理/Local controller proxy");
        Console.WriteLine("2 - 机器人内部代理/Robot internal proxy");
        Console.WriteLine("直接回车使用默认值/Enter directly to use default value (默认/Default: 本地控制器代理/Local controller proxy)");
        string proxyInput = Console.ReadLine();
        bool useLocalProxy = true; // 默认使用本地控制器代理 / Default to local controller proxy

        // Empty input keeps the local proxy. Text that is not an integer also keeps it, because
        // TryParse fails.
        if (!string.IsNullOrEmpty(proxyInput))
        {
            if (int.TryParse(proxyInput, out int proxyChoice))
            {
                // Only 1 selects the local proxy. Any other integer, such as 2 or 7, selects the
                // robot internal proxy.
                useLocalProxy = (proxyChoice == 1); // 1=本地控制器代理, 2=机器人内部代理 / 1=Local controller proxy, 2=Robot internal proxy
            }
        }

        Console.WriteLine("使用IP地址/Using IP: " + controllerIP);
        Console.WriteLine("代理类型/Proxy type: " + (useLocalProxy ? "本地代理/Local proxy" : "机器人内部代理/Robot internal proxy"));
        Console.WriteLine();

        while (true)
        {
            // 选择运行模式 / Select run mode
            Console.WriteLine("输入要执行的代码序号/Enter the code number to execute：");
            Console.WriteLine("1 - GetTopAlarm（获取最严重报警）");
            Console.WriteLine("2 - GetAllActiveAlarm（获取所有活动报警）");
            Console.WriteLine("3 - ResetAlarms（复位错误）");
            Console.WriteLine("0 - 运行所有/Run all code");
            Console.WriteLine("其他/Other - 退出/Exit");

            int input;
            // Non-numeric input, including an empty line, breaks out of the loop and so ends the
            // program.
            if (!int.TryParse(Console.ReadLine(), out input))
            {
                Console.WriteLine("输入无效，程序退出/Invalid input. Exiting program.");
                break;
            }

            // 根据用户输入运行相应的方法 / Run the corresponding method based on user input
            switch (input)
            {
                // Running all is a one-shot path: it waits for a key and returns instead of
                // showing the menu again.
                case 0:
                    RunAll(controllerIP, useLocalProxy);
                    Console.WriteLine("按任意键退出/Press any key to exit...");
                    Console.ReadKey();
                    return;
                case 1:
                    Console.WriteLine("获取最严重报警/GetTopAlarm: ");
                    // The returned status only chooses the success or failure line. The loop goes
                    // on either way.
                    status = GetTopAlarm.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(status == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 2:
                    Console.WriteLine("获取所有活动报警/GetAllActiveAlarm: ");
                    status = GetAllActiveAlarms.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(status == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 3:
                    Console.WriteLine("复位错误/ResetAlarms: ");
                    status = ResetAlarms.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(status == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                // Any number outside 0 to 3, for example 4 or -1, also exits.
                default:
                    Console.WriteLine("未知输入，程序退出/Unknown input. Program exiting.");
                    return;
            }
            Console.WriteLine();
        }
    }

    /// <summary>
    /// 按顺序运行所有示例方法，此方法仅做流程展示。
    /// Run all example methods in order, this method is for demonstration purposes only.
    /// </summary>
    static void RunAll(string controllerIP, bool useLocalProxy)
    {
        // status is reused for each of the three calls. Only the check against OK after each call
        // matters, not its final value.
        StatusCode status = StatusCode.OK;
        List<string> errorMessages = new List<string>();
        int runCount = 0;
        int errorCount = 0;

        Console.WriteLine("按顺序运行所有函数/Run all functions in order:");

        // 运行 GetTopAlarm
        status = GetTopAlarm.Run(controllerIP, useLocalProxy);
        // runCount always reaches 3, because each example runs whether or not an earlier one
        // failed.
        runCount++;
        if (status != StatusCode.OK)
        {
            // Each failure records the example's name together with the description of its
            // returned status, so two failures give two lines in the list printed at the end.
            errorMessages.Add($"获取最严重报警/GetTopAlarm: " + status.GetDescription());
            errorCount++;
        }

        // 运行 GetAllActiveAlarm
        status = GetAllActiveAlarms.Run(controllerIP, useLocalProxy);
        runCount++;
        if (status != StatusCode.OK)
        {
            errorMessages.Add($"获取所有活动报警/GetAllActiveAlarm: " + status.GetDescription());
            errorCount++;
        }

        // 运行 ResetAlarms
        status = ResetAlarms.Run(controllerIP, useLocalProxy);
        runCount++;
        if (status != StatusCode.OK)
        {
            errorMessages.Add($"复位错误/ResetAlarms: " + status.GetDescription());
            errorCount++;
        }

        Console.WriteLine($"运行所有函数完成，共运行 {runCount} 个函数，错误 {errorCount} 个");
        Console.WriteLine($"All functions have been executed. A total of {runCount} functions were run, with {errorCount} errors.");

        // Example: if only ResetAlarms fails, the summary reads 3 functions run with 1 error,
        // followed by that single ResetAlarms line.
        if (errorCount > 0)
        {
            Console.WriteLine("运行错误函数列表：");
            Console.WriteLine("List of functions with errors:");
            foreach (var error in errorMessages)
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
