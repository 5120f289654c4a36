/*
 * Console menu that asks once for a controller IP and proxy mode, then repeatedly runs a demo
 * routine chosen by number. Each routine opens and closes its own connection. Option 0 runs all
 * nine routines in a fixed order through RunAll, prints a summary and ends the program.
 * Non-numeric input or an unlisted number also ends it. The IP and proxy choice stay fixed for the
 * session and are passed to every routine's Run.
 */
using Lanvilia.IR;
using System;
using System.Collections.Generic;

class Program
{
    static void Main()
    {
        // Holds only the latest routine's result, which is used to print success or failure; it is
        // never returned.
        StatusCode ret = StatusCode.OK;

        // 控制器IP
        Console.WriteLine("请输入控制器IP地址/Please enter controller IP address:");
        Console.WriteLine("直接回车使用默认值/Enter directly to use default value (默认/Default: 10.27.1.254)");
        string controllerIP = Console.ReadLine();
        // ReadLine gives null at end of input and an empty string on a bare Enter, and both select
        // the default address. Whitespace-only input is kept as typed.
        if (string.IsNullOrEmpty(controllerIP))
        {
            controllerIP = "10.27.1.254";
        }

        // 代理类型
        Console.WriteLine("请选择代理类型/Please select proxy type:");
        Console.WriteLine("1 - 本地控制器代理/Local controller proxy");
        Console.WriteLine("2 - 机器人内部代理/Robot internal proxy");
        Console.WriteLine("直接回车使用默认值/Enter directly to use default value (默认/Default: 本地控制器代理/Local controller proxy)");
        string proxyChoice = Console.ReadLine();
        bool useLocalProxy = true; // 默认使用本地代理
        // Blank input keeps the local proxy. A parsed number selects local only when it equals 1,
        // so "2" or any other number such as "7" selects the internal proxy. Non-numeric text like
        // "abc" leaves the default.
        if (!string.IsNullOrEmpty(proxyChoice))
        {
            if (int.TryParse(proxyChoice, out int proxyValue))
            {
                useLocalProxy = (proxyValue == 1);
            }
        }

        // Echoes the effective settings, so any applied defaults are visible before a connection
        // is attempted.
        Console.WriteLine("使用IP地址/Using IP: " + controllerIP);
        Console.WriteLine("代理类型/Proxy type: " + (useLocalProxy ? "本地代理/Local proxy" : "机器人内部代理/Robot internal proxy"));
        Console.WriteLine();

        // Each pass prints the menu, reads one choice and runs at most one routine. The loop ends
        // only through the break on unparsable input or a return in case 0 or the default case.
        while (true)
        {
            // 提示用户输入代码片段编号
            Console.WriteLine("输入要执行的代码序号/Enter the code number to execute：");
            Console.WriteLine("1 - Connect（连接机器人）");
            Console.WriteLine("2 - GetArmModelInfo（获取机器人型号）");
            Console.WriteLine("3 - GetRobotState（获取机器人运行状态）");
            Console.WriteLine("4 - GetCtrlState（获取控制器运行状态）");
            Console.WriteLine("5 - GetServoState（获取伺服运行状态）");
            Console.WriteLine("6 - SwitchLedLight（开关LED指示灯）");
            Console.WriteLine("7 - ServoOperation（伺服相关操作）");
            Console.WriteLine("8 - Estop（机器人紧急停止）");
            Console.WriteLine("9 - GetVersion（获取机器人控制器版本）");
            Console.WriteLine("0 - 运行所有/Run all code");
            Console.WriteLine("其他/Other - 退出/Exit");

            // 读取用户输入
            if (!int.TryParse(Console.ReadLine(), out int choice))
            {
                // Non-integer input, including an empty line or end of input, leaves the loop and
                // so ends Main.
                Console.WriteLine("输入无效，程序退出/Invalid input. Exiting program.");
                break;
            }

            // 根据用户输入运行相应的代码片段
            switch (choice)
            {
                // Runs the whole sequence, then waits for a key and returns, so this option ends
                // the program instead of showing the menu again.
                case 0:
                    RunAll(controllerIP, useLocalProxy);
                    Console.WriteLine("按任意键退出/Press any key to exit...");
                    Console.ReadKey();
                    return;
                // Cases 1 to 9 share one pattern: print a label, call that routine's Run with the
                // session settings, and report success only for StatusCode.OK.
                case 1:
                    Console.WriteLine("连接机器人/Connect: ");
                    ret = Connect.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(ret == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 2:
                    Console.WriteLine("获取机器人型号/GetArmModelInfo: ");
                    ret = GetArmModelInfo.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(ret == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 3:
                    Console.WriteLine("获取机器人运行状态/GetRobotState: ");
                    ret = GetRobotState.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(ret == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 4:
                    Console.WriteLine("获取控制器运行状态/GetCtrlState: ");
                    ret = GetCtrlState.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(ret == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 5:
                    Console.WriteLine("获取伺服运行状态/GetServoState: ");
                    ret = GetServoState.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(ret == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 6:
                    Console.WriteLine("开关LED指示灯/SwitchLedLight: ");
                    ret = SwitchLedLight.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(ret == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 7:
                    Console.WriteLine("伺服相关操作/ServoOperation: ");
                    ret = ServoOperation.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(ret == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 8:
                    Console.WriteLine("机器人紧急停止/Estop: ");
                    ret = Estop.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(ret == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 9:
                    Console.WriteLine("获取机器人控制器版本/GetVersion: ");
                    ret = GetVersion.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(ret == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                // Any integer outside 0 to 9, such as 10 or -1, ends the program just as invalid
                // text does.
                default:
                    Console.WriteLine("未知输入，程序退出/Unknown input. Program exiting.");
                    return;
            }

            Console.WriteLine();
        }
    }

    /// <summary>
    /// Calls every routine once in a fixed order, continues after failures, and prints a bilingual
    /// summary. Each routine connects and disconnects by itself, so one failure does not stop the
    /// next routine from trying. Estop runs before GetVersion, so the version query follows an
    /// emergency stop.
    /// </summary>
    static void RunAll(string controllerIP, bool useLocalProxy)
    {
        StatusCode ret = StatusCode.OK;
        // errors holds one labelled description per failing routine, and errorCount always equals
        // its Count.
        List<string> errors = new List<string>();
        // Incremented after every call whatever the outcome, so it always ends at 9.
        int totalFunctions = 0;
        int errorCount = 0;

        Console.WriteLine("按顺序运行所有函数/Run all functions in order:");

        // 连接机器人
        ret = Connect.Run(controllerIP, useLocalProxy);
        totalFunctions++;
        // A failed connect test is recorded but not treated as fatal, because each later routine
        // tries to connect on its own.
        if (ret != StatusCode.OK)
        {
            errors.Add("连接机器人/Connect: " + ret.GetDescription());
            errorCount++;
        }

        // 获取机器人型号
        ret = GetArmModelInfo.Run(controllerIP, useLocalProxy);
        totalFunctions++;
        if (ret != StatusCode.OK)
        {
            errors.Add("获取机器人型号/GetArmModelInfo: " + ret.GetDescription());
            errorCount++;
        }

        // 报告机器人状态
        ret = GetRobotState.Run(controllerIP, useLocalProxy);
        totalFunctions++;
        if (ret != StatusCode.OK)
        {
            errors.Add("获取机器人运行状态/GetRobotState: " + ret.GetDescription());
            errorCount++;
        }

        // 报告机器人手动/自动状态
        ret = GetCtrlState.Run(controllerIP, useLocalProxy);
        totalFunctions++;
        if (ret != StatusCode.OK)
        {
            errors.Add("获取机器人控制状态/GetCtrlState: " + ret.GetDescription());
            errorCount++;
        }

        // 机器人伺服状态
        ret = GetServoState.Run(controllerIP, useLocalProxy);
        totalFunctions++;
        if (ret != StatusCode.OK)
        {
            errors.Add("获取伺服运行状态/GetServoState: " + ret.GetDescription());
            errorCount++;
        }

        // 开关灯
        ret = SwitchLedLight.Run(controllerIP, useLocalProxy);
        totalFunctions++;
        if (ret != StatusCode.OK)
        {
            errors.Add("开关LED指示灯/SwitchLedLight: " + ret.GetDescription());
            errorCount++;
        }

        // 伺服上下电
        ret = ServoOperation.Run(controllerIP, useLocalProxy);
        totalFunctions++;
        if (ret != StatusCode.OK)
        {
            errors.Add("伺服控制/ServoOperation: " + ret.GetDescription());
            errorCount++;
        }

        // 机器人紧急停止
        ret = Estop.Run(controllerIP, useLocalProxy);
        totalFunctions++;
        if (ret != StatusCode.OK)
        {
            errors.Add("机器人紧急停止/Estop: " + ret.GetDescription());
            errorCount++;
        }

        // 获取机器人版本号
        ret = GetVersion.Run(controllerIP, useLocalProxy);
        totalFunctions++;
        if (ret != StatusCode.OK)
        {
            errors.Add("获取机器人控制器版本/GetVersion: " + ret.GetDescription());
            errorCount++;
        }


        // 输出汇总
        Console.WriteLine($"运行所有函数完成，共运行 {totalFunctions} 个函数，错误 {errorCount} 个");
        Console.WriteLine($"All functions have been executed. A total of {totalFunctions} functions were run, with {errorCount} errors.");

        // With, for example, 2 failures, the summary reports 9 functions and 2 errors, then lists
        // the two labelled descriptions in call order.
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
