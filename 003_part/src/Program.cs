/*
 * Console front end that asks for a controller address and a proxy choice, then loops over a
 * numbered menu to run the tool-frame test, the user-frame test, or both through RunAll. Both
 * answers are read once and passed unchanged to every test run, so changing the address or proxy
 * needs a restart. Choices 1 and 2 print a pass or fail line and show the menu again. Choice 0
 * runs both, waits for a key and ends, and any other number or non-numeric input ends the program.
 */
using Lanvilia.IR;
using Lanvilia.IR.Types;
using Lanvilia.IR.CoordinateSystem;
using System;
using System.Collections.Generic;

class Program
{
    static void Main()
    {
        // Holds the result of the last single test. RunAll keeps its own results, so this value
        // only feeds the success line printed after cases 1 and 2.
        StatusCode code = StatusCode.OK;

        // 提示用户输入IP地址或直接回车使用默认值
        Console.WriteLine("请输入控制器IP地址/Please enter controller IP address:");
        Console.WriteLine("直接回车使用默认值/Enter directly to use default value (默认/Default: 10.27.1.254)");
        
        string inputIP = Console.ReadLine();
        string controllerIP = string.IsNullOrEmpty(inputIP) ? "10.27.1.254" : inputIP;
        
        // 提示用户选择代理类型或直接回车使用默认值（本地控制器代理）
        Console.WriteLine("请选择代理类型/Please select proxy type:");
        Console.WriteLine("1 - 本地控制器代理/Local controller proxy");
        Console.WriteLine("2 - 机器人内部代理/Robot internal proxy");
        Console.WriteLine("直接回车使用默认值/Enter directly to use default value (默认/Default: 本地控制器代理/Local controller proxy)");
        
        string inputProxy = Console.ReadLine();
        // The local proxy stays the default when the line is empty or not an integer. An integer
        // of 1 keeps it, while any other integer, such as 2 or 9, switches to the robot internal
        // proxy.
        bool useLocalProxy = true;
        if (!string.IsNullOrEmpty(inputProxy))
        {
            if (int.TryParse(inputProxy, out int proxyType))
            {
                useLocalProxy = proxyType == 1; // 1 = 本地控制器, 其他 = 机器人内部
            }
        }
        
        Console.WriteLine("使用IP地址/Using IP: " + controllerIP);
        Console.WriteLine("代理类型/Proxy type: " + (useLocalProxy ? "本地控制器代理/Local controller proxy" : "机器人内部代理/Robot internal proxy"));
        Console.WriteLine();

        while (true)
        {
            // 提示用户输入要执行的序号
            Console.WriteLine("输入要执行的代码序号/Enter the code number to execute：");
            Console.WriteLine("1 - TFCoordinateTest（TF坐标系完整测试）");
            Console.WriteLine("2 - UFCoordinateTest（UF坐标系完整测试）");
            Console.WriteLine("0 - 运行所有/Run all code");
            Console.WriteLine("其他/Other - 退出/Exit");
            // 读取用户输入并转换为整数
            if (!int.TryParse(Console.ReadLine(), out int choice))
            {
                // Breaking out of the loop ends Main, the same outcome as the return in the
                // default case.
                Console.WriteLine("输入无效，程序退出/Invalid input. Exiting program.");
                break;
            }

            // 根据用户输入执行对应的函数
            switch (choice)
            {
                case 0:
                    // Both tests run with the same settings, and the program ends afterwards
                    // instead of returning to the menu.
                    RunAll(controllerIP, useLocalProxy);
                    Console.WriteLine("按任意键退出/Press any key to exit...");
                    Console.ReadKey();
                    return;
                case 1:
                    Console.WriteLine("TF坐标系完整测试/TFCoordinateTest: ");
                    code = TFCoordinateTest.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(code == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 2:
                    Console.WriteLine("UF坐标系完整测试/UFCoordinateTest: ");
                    code = UFCoordinateTest.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(code == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                default:
                    Console.WriteLine("未知输入，程序退出/Unknown input. Program exiting.");
                    return;
            }
            // 每次执行后换行
            Console.WriteLine();
        }
    }

    // 运行所有函数
    static void RunAll(string controllerIP, bool useLocalProxy)
    {
        // RunAll runs the TF test and then the UF test, always both: a failure in the first is
        // recorded but does not skip the second.
        StatusCode result = StatusCode.OK;
        List<string> errors = new List<string>(); // 用于记录运行错误的函数
        int runCount = 0;
        int errorCount = 0;

        // 按顺序运行所有函数
        Console.WriteLine("按顺序运行所有函数/Run all functions in order:");

        // 运行1
        result = TFCoordinateTest.Run(controllerIP, useLocalProxy);
        // runCount counts tests run, not tests passed; with one failure the summary reads 2 run, 1
        // error.
        runCount++;
        if (result != StatusCode.OK)
        {
            // Each failure entry pairs the test label with its status description, so the list
            // printed later shows why each test failed.
            errors.Add("TF坐标系完整测试/TFCoordinateTest: " + result.GetDescription());
            errorCount++;
        }

        // 运行2
        result = UFCoordinateTest.Run(controllerIP, useLocalProxy);
        runCount++;
        if (result != StatusCode.OK)
        {
            errors.Add("UF坐标系完整测试/UFCoordinateTest: " + result.GetDescription());
            errorCount++;
        }

        // 汇总运行结果
        Console.WriteLine($"运行所有函数完成，共运行 {runCount} 个函数，错误 {errorCount} 个");
        Console.WriteLine($"All functions have been executed. A total of {runCount} functions were run, with {errorCount} errors.");
        // With no failures the errors list is empty, so the success message is printed in place of
        // the list.
        if (errorCount > 0)
        {
            Console.WriteLine("运行错误函数列表：");
            Console.WriteLine("List of functions with errors:");
            foreach (var error in errors)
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
