/*
 * Console entry point that asks once for a controller IP and a proxy type, then loops over a menu
 * that runs one register sample per choice or all of them. Each sample's Run builds, connects and
 * disconnects its own Arm, so the IP and proxy flag are the only state passed along. Single-sample
 * choices return to the menu. Choosing 0 runs all five, waits for a key, and ends. Any other
 * number or non-numeric input exits.
 */
using System;
using System.Collections.Generic;
using Lanvilia.IR;

internal class Program
{
    private static void Main()
    {
        StatusCode result = StatusCode.OK;

        // 获取IP地址
        Console.WriteLine("请输入控制器IP地址/Please enter controller IP address:");
        Console.WriteLine("直接回车使用默认值/Enter directly to use default value (默认/Default: 10.27.1.254)");
        string? ip = Console.ReadLine();
        // Empty input, or null when standard input is closed, falls back to the built-in default;
        // any other text is used as typed, with no format check.
        string controllerIP = string.IsNullOrEmpty(ip) ? "10.27.1.254" : ip;

        // 选择代理类型
        Console.WriteLine("请选择代理类型/Please select proxy type:");
        Console.WriteLine("1 - 本地控制器代理/Local controller proxy");
        Console.WriteLine("2 - 机器人内部代理/Robot internal proxy");
        Console.WriteLine("直接回车使用默认值/Enter directly to use default value (默认/Default: 本地控制器代理/Local controller proxy)");
        string? proxyInput = Console.ReadLine();
        bool useLocalProxy = true; // 默认使用本地代理
        // Empty input keeps the local proxy. A parsed number selects local only when it is exactly
        // 1, so "2" or "7" both pick the internal proxy, while text such as "abc" fails TryParse
        // and leaves the local default.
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
            // 输入代码序号
            Console.WriteLine("输入要执行的代码序号/Enter the code number to execute：");
            Console.WriteLine("1 - RRegisterOperations（R数值寄存器操作）");
            Console.WriteLine("2 - MRRegisterOperations（MR运动寄存器操作）");
            Console.WriteLine("3 - SRRegisterOperations（SR字符串寄存器操作）");
            Console.WriteLine("4 - PRRegisterOperations（PR位姿寄存器操作）");
            Console.WriteLine("5 - ModbusRegisterOperations（Modbus寄存器操作）");
            Console.WriteLine("0 - 运行所有/Run all code");
            Console.WriteLine("其他/Other - 退出/Exit");
            
            // Non-numeric input ends the program here; numeric input outside 0 to 5 ends it
            // through the default case below.
            if (!int.TryParse(Console.ReadLine(), out int choice))
            {
                Console.WriteLine("输入无效，程序退出/Invalid input. Exiting program.");
                return;
            }
            
            switch (choice)
            {
                // Case 0 returns after RunAll instead of breaking, so the menu is not shown again
                // after a full run.
                case 0:
                    RunAll(controllerIP, useLocalProxy);
                    Console.WriteLine("按任意键退出/Press any key to exit...");
                    Console.ReadKey();
                    return;
                case 1:
                    Console.WriteLine("R数值寄存器操作/RRegisterOperations: ");
                    // result holds only this sample's status, printed as success or failure; the
                    // loop then redisplays the menu with the same IP and proxy choice.
                    result = RRegisterOperations.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(result == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 2:
                    Console.WriteLine("MR运动寄存器操作/MRRegisterOperations: ");
                    result = MRRegisterOperations.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(result == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 3:
                    Console.WriteLine("SR字符串寄存器操作/SRRegisterOperations: ");
                    result = SRRegisterOperations.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(result == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 4:
                    Console.WriteLine("PR位姿寄存器操作/PRRegisterOperations: ");
                    result = PRRegisterOperations.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(result == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 5:
                    Console.WriteLine("Modbus寄存器操作/ModbusRegisterOperations: ");
                    result = ModbusRegisterOperations.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(result == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                default:
                    Console.WriteLine("未知输入，程序退出/Unknown input. Program exiting.");
                    return;
            }
            Console.WriteLine();
        }
    }

    /// <summary>
    /// Runs the five samples in the fixed order R, MR, SR, PR, Modbus, each opening its own
    /// connection, then prints a summary. A non-OK status from one sample is recorded and the next
    /// sample still runs.
    /// </summary>
    private static void RunAll(string controllerIP, bool useLocalProxy)
    {
        StatusCode result = StatusCode.OK;
        // errorLogs gets one line per failed sample, so its count always equals errorFunctions,
        // while totalFunctions always ends at 5.
        List<string> errorLogs = new List<string>();
        int totalFunctions = 0;
        int errorFunctions = 0;
        
        Console.WriteLine("按顺序运行所有函数/Run all functions in order:");
        
        // RRegisterOperations
        result = RRegisterOperations.Run(controllerIP, useLocalProxy);
        totalFunctions++;
        if (result != StatusCode.OK)
        {
            errorLogs.Add($"R数值寄存器操作/RRegisterOperations: {result.GetDescription()}");
            errorFunctions++;
        }
        
        // MRRegisterOperations
        result = MRRegisterOperations.Run(controllerIP, useLocalProxy);
        totalFunctions++;
        if (result != StatusCode.OK)
        {
            errorLogs.Add($"MR运动寄存器操作/MRRegisterOperations: {result.GetDescription()}");
            errorFunctions++;
        }
        
        // SRRegisterOperations
        result = SRRegisterOperations.Run(controllerIP, useLocalProxy);
        totalFunctions++;
        if (result != StatusCode.OK)
        {
            errorLogs.Add($"SR字符串寄存器操作/SRRegisterOperations: {result.GetDescription()}");
            errorFunctions++;
        }
        
        // PRRegisterOperations
        result = PRRegisterOperations.Run(controllerIP, useLocalProxy);
        totalFunctions++;
        if (result != StatusCode.OK)
        {
            errorLogs.Add($"PR位姿寄存器操作/PRRegisterOperations: {result.GetDescription()}");
            errorFunctions++;
        }
        
        // ModbusRegisterOperations
        result = ModbusRegisterOperations.Run(controllerIP, useLocalProxy);
        totalFunctions++;
        if (result != StatusCode.OK)
        {
            errorLogs.Add($"Modbus寄存器操作/ModbusRegisterOperations: {result.GetDescription()}");
            errorFunctions++;
        }
        
        // 结果统计
        Console.WriteLine($"运行所有函数完成，共运行 {totalFunctions} 个函数，错误 {errorFunctions} 个");
        Console.WriteLine($"All functions have been executed. A total of {totalFunctions} functions were run, with {errorFunctions} errors.");
        
        // 如果有错误，打印错误函数
        if (errorFunctions > 0)
        {
            Console.WriteLine("运行错误函数列表：");
            Console.WriteLine("List of functions with errors:");
            foreach (var log in errorLogs)
            {
                Console.WriteLine(log);
            }
        }
        else
        {
            Console.WriteLine("所有函数运行成功");
            Console.WriteLine("All functions executed successfully.");
        }
    }
}
