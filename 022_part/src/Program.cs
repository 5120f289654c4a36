/*
 * Runs a console menu that asks once for a controller address and a proxy choice, then sends the
 * chosen number to one of fourteen demo classes. Each of those classes has a static
 * Run(controllerIP, useLocalProxy) that returns a StatusCode. The address and the proxy flag are
 * the only state passed along; they are read before the loop and never change afterwards. A single
 * choice prints a success or failure line and returns to the menu, while choice 0 hands control to
 * RunAll, which calls all fourteen in a fixed order and prints a tally. Any non-number, or any
 * number outside 0–14, ends the program.
 */
using System;
using System.Collections.Generic;
using Lanvilia.IR;
using Lanvilia.IR.Types;

/// <summary>
/// 机器人运动控制接口示例程序的主类
/// Main class for robot motion control interface example program
/// 
/// 该程序演示了LanviLia程序库中运动相关函数的使用方法
/// This program demonstrates the usage of motion-related functions in the LanviLia library
/// </summary>
class Program
{
    /// <summary>
    /// 程序入口点，显示菜单并根据用户选择执行相应的运动控制函数
    /// Program entry point, displays menu and executes corresponding motion control functions based on user selection
    /// </summary>
    static void Main()
    {
        // Holds the result of the last single run only for its success message; every case
        // overwrites the starting OK before it is read.
        StatusCode statusCode = StatusCode.OK;

        // 询问控制器IP地址
        // Ask for controller IP address
        Console.WriteLine("请输入控制器IP地址/Please enter controller IP address:");
        Console.WriteLine("直接回车使用默认值/Enter directly to use default value (默认/Default: 10.27.1.254)");
        string ipInput = Console.ReadLine();
        // ReadLine returns null when input is closed and an empty string on a bare Enter, and both
        // fall back to the default address. Input made only of spaces is not empty, so it is
        // passed on unchanged as the address.
        string controllerIP = string.IsNullOrEmpty(ipInput) ? "10.27.1.254" : ipInput;
        
        // 询问代理类型
        // Ask for proxy type
        Console.WriteLine("请选择代理类型/Please select proxy type:");
        Console.WriteLine("1 - 本地控制器代理/Local controller proxy");
        Console.WriteLine("2 - 机器人内部代理/Robot internal proxy");
        Console.WriteLine("直接回车使用默认值/Enter directly to use default value (默认/Default: 本地控制器代理/Local controller proxy)");
        string proxyInput = Console.ReadLine();
        // The local proxy stays selected unless a parseable integer is entered, so text such as
        // "abc" leaves this true.
        bool useLocalProxy = true;
        if (!string.IsNullOrEmpty(proxyInput))
        {
            if (int.TryParse(proxyInput, out int proxyType))
            {
                // Only exactly 1 keeps the local proxy. Entering 2 selects the robot internal
                // proxy, but so does 0, 3 or -7, because any other integer makes this comparison
                // false.
                useLocalProxy = (proxyType == 1);
            }
        }
        Console.WriteLine($"使用IP地址/Using IP: {controllerIP}");
        // Echoes the settings that defaults and parsing produced; for example, typing 3 at the
        // proxy prompt shows the robot internal proxy here.
        Console.WriteLine($"代理类型/Proxy type: {(useLocalProxy ? "本地控制器代理/Local controller proxy" : "机器人内部代理/Robot internal proxy")}");
        Console.WriteLine();

        // Each pass shows the menu and runs at most one choice. The loop ends only through the
        // returns for bad input, for choice 0, or for an unknown number.
        while (true)
        {
            // 显示函数菜单并让用户选择要执行的操作
            // Display function menu and let user select operation to execute
            Console.WriteLine("输入要执行的代码序号/Enter the code number to execute：");
            Console.WriteLine("1 - GetMotionParameters（获取机器人参数）");
            Console.WriteLine("2 - SetMotionParameters（设置机器人参数）");
            Console.WriteLine("3 - ConvertCartToJoint（笛卡尔转关节）");
            Console.WriteLine("4 - ConvertJointToCart（关节转笛卡尔）");
            Console.WriteLine("5 - MoveJoint（关节运动）");
            Console.WriteLine("6 - MoveLine（直线运动）");
            Console.WriteLine("7 - MoveCircle（弧线运动）");
            Console.WriteLine("8 - GetCurrentPose（获取当前位姿）");
            Console.WriteLine("9 - GetDHParam（获取DH参数）");
            Console.WriteLine("10 - SetDHParam（设置DH参数）");
            Console.WriteLine("11 - DragControl（拖动控制）");
            Console.WriteLine("12 - PositionControl（位置控制）");
            Console.WriteLine("13 - PayloadControl（负载控制）");
            Console.WriteLine("14 - PayloadIdentify（负载测定）");
            Console.WriteLine("0 - 运行所有/Run all code");
            Console.WriteLine("其他/Other - 退出/Exit");
            
            // 解析用户输入
            // Parse user input
            if (!int.TryParse(Console.ReadLine(), out int value))
            {
                // An empty line, spaces or text all fail the parse and end the program here
                // instead of showing the menu again.
                Console.WriteLine("输入无效，程序退出/Invalid input. Exiting program."); 
                return;
            }

            // 根据用户输入执行相应的运动控制函数
            // Execute corresponding motion control function based on user input
            switch (value)
            {
                // RunAll does its own reporting for each function, so no success line is printed
                // here. After the key press Main returns, so choosing 0 always ends the session.
                case 0: // 运行所有函数/Run all functions
                    RunAll(controllerIP, useLocalProxy);
                    Console.WriteLine("按任意键退出/Press any key to exit...");
                    Console.ReadKey();
                    return;
                // Cases 1 to 14 share one shape: print the label, call that class's Run with the
                // address and proxy flag read at startup, and report only OK versus not OK,
                // without the status description that RunAll prints. In SetDHParam.Run and
                // SetMotionParameters.Run each call creates its own Arm, connects, and disconnects
                // in a finally block, so no connection carries over between those choices.
                case 1: // GetMotionParameters - 获取机器人参数
                    Console.WriteLine("获取机器人参数/GetMotionParameters: ");
                    statusCode = GetMotionParameters.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(statusCode == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 2: // SetMotionParameters - 设置机器人参数
                    Console.WriteLine("设置机器人参数/SetMotionParameters: ");
                    statusCode = SetMotionParameters.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(statusCode == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 3: // ConvertCartToJoint - 笛卡尔转关节
                    Console.WriteLine("笛卡尔转关节/ConvertCartToJoint: ");
                    statusCode = ConvertCartToJoint.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(statusCode == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 4: // ConvertJointToCart - 关节转笛卡尔
                    Console.WriteLine("关节转笛卡尔/ConvertJointToCart: ");
                    statusCode = ConvertJointToCart.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(statusCode == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 5: // MoveJoint - 关节运动
                    Console.WriteLine("关节运动/MoveJoint: ");
                    statusCode = MoveJoint.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(statusCode == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 6: // MoveLine - 直线运动
                    Console.WriteLine("直线运动/MoveLine: ");
                    statusCode = MoveLine.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(statusCode == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 7: // MoveCircle - 弧线运动
                    Console.WriteLine("弧线运动/MoveCircle: ");
                    statusCode = MoveCircle.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(statusCode == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 8: // GetCurrentPose - 获取当前位姿
                    Console.WriteLine("获取当前位姿/GetCurrentPose: ");
                    statusCode = GetCurrentPose.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(statusCode == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 9: // GetDHParam - 获取DH参数
                    Console.WriteLine("获取DH参数/GetDHParam: ");
                    statusCode = GetDHParam.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(statusCode == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 10: // SetDHParam - 设置DH参数
                    Console.WriteLine("设置DH参数/SetDHParam: ");
                    statusCode = SetDHParam.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(statusCode == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 11: // DragControl - 拖动控制
                    Console.WriteLine("拖动控制/DragControl: ");
                    statusCode = DragControl.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(statusCode == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 12: // PositionControl - 位置控制
                    Console.WriteLine("位置控制/PositionControl: ");
                    statusCode = PositionControl.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(statusCode == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 13: // PayloadControl - 负载控制
                    Console.WriteLine("负载控制/PayloadControl: ");
                    statusCode = PayloadControl.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(statusCode == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 14: // PayloadIdentify - 负载测定
                    Console.WriteLine("负载测定/PayloadIdentify: ");
                    statusCode = PayloadIdentify.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(statusCode == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                // Reached for any parsed integer outside 0–14, such as 15 or -1; like invalid
                // text, it ends the program instead of asking again.
                default: 
                    Console.WriteLine("未知输入，程序退出/Unknown input. Program exiting."); 
                    return;
            }

            // Separates one run's output from the next menu.
            Console.WriteLine();
        }
    }

    /// <summary>
    /// 执行所有运动控制函数
    /// Execute all motion control functions
    /// </summary>
    /// <param name="controllerIP">控制器IP地址/Controller IP address</param>
    /// <param name="useLocalProxy">是否使用本地控制器代理，true-本地控制器代理，false-机器人内部代理/Whether to use local controller proxy, true-local controller proxy, false-robot internal proxy</param>
    static void RunAll(string controllerIP, bool useLocalProxy)
    {
        // Holds each function's result only until the check on the same line; the starting OK is
        // never read.
        StatusCode statusCode = StatusCode.OK;

        // Each failure adds one "label: description" entry, in the order the functions ran, for
        // the list printed at the end.
        List<string> errorFunctions = new List<string>(); // 存储错误函数名称的列表
        int totalFunctions = 0;    // 运行的函数总数
        int errorCount = 0;      // 错误函数的总数
        

        // Every function runs even after an earlier one fails, because a failure only records a
        // message and increments the counter. Nothing here catches exceptions, so an exception
        // that escapes a Run call would end RunAll before the summary prints.
        Console.WriteLine("按顺序运行所有函数/Run all functions in order:");
        
        // 按顺序执行所有运动控制函数，记录成功和失败的数量
        // Execute all motion control functions in order, record number of successes and failures
        statusCode = GetMotionParameters.Run(controllerIP, useLocalProxy); totalFunctions++; if (statusCode != StatusCode.OK) { errorFunctions.Add($"获取机器人参数/GetMotionParameters: {statusCode.GetDescription()}"); errorCount++; }
        // SetMotionParameters.Run returns only its first failing setting, or OtherReason after an
        // exception, so one entry here can stand for several failed settings inside it.
        statusCode = SetMotionParameters.Run(controllerIP, useLocalProxy); totalFunctions++; if (statusCode != StatusCode.OK) { errorFunctions.Add($"设置机器人参数/SetMotionParameters: {statusCode.GetDescription()}"); errorCount++; }
        statusCode = ConvertCartToJoint.Run(controllerIP, useLocalProxy); totalFunctions++; if (statusCode != StatusCode.OK) { errorFunctions.Add($"笛卡尔转关节/ConvertCartToJoint: {statusCode.GetDescription()}"); errorCount++; }
        statusCode = ConvertJointToCart.Run(controllerIP, useLocalProxy); totalFunctions++; if (statusCode != StatusCode.OK) { errorFunctions.Add($"关节转笛卡尔/ConvertJointToCart: {statusCode.GetDescription()}"); errorCount++; }
        statusCode = MoveJoint.Run(controllerIP, useLocalProxy); totalFunctions++; if (statusCode != StatusCode.OK) { errorFunctions.Add($"关节运动/MoveJoint: {statusCode.GetDescription()}"); errorCount++; }
        statusCode = MoveLine.Run(controllerIP, useLocalProxy); totalFunctions++; if (statusCode != StatusCode.OK) { errorFunctions.Add($"直线运动/MoveLine: {statusCode.GetDescription()}"); errorCount++; }
        statusCode = MoveCircle.Run(controllerIP, useLocalProxy); totalFunctions++; if (statusCode != StatusCode.OK) { errorFunctions.Add($"弧线运动/MoveCircle: {statusCode.GetDescription()}"); errorCount++; }
        statusCode = GetCurrentPose.Run(controllerIP, useLocalProxy); totalFunctions++; if (statusCode != StatusCode.OK) { errorFunctions.Add($"获取当前位姿/GetCurrentPose: {statusCode.GetDescription()}"); errorCount++; }
        statusCode = GetDHParam.Run(controllerIP, useLocalProxy); totalFunctions++; if (statusCode != StatusCode.OK) { errorFunctions.Add($"获取DH参数/GetDHParam: {statusCode.GetDescription()}"); errorCount++; }
        // SetDHParam.Run calls GetDHParam(1) and writes the same list back. If the read fails, it
        // returns that status without trying the write, so the entry then holds the read failure.
        statusCode = SetDHParam.Run(controllerIP, useLocalProxy); totalFunctions++; if (statusCode != StatusCode.OK) { errorFunctions.Add($"设置DH参数/SetDHParam: {statusCode.GetDescription()}"); errorCount++; }
        statusCode = DragControl.Run(controllerIP, useLocalProxy); totalFunctions++; if (statusCode != StatusCode.OK) { errorFunctions.Add($"拖动控制/DragControl: {statusCode.GetDescription()}"); errorCount++; }
        statusCode = PositionControl.Run(controllerIP, useLocalProxy); totalFunctions++; if (statusCode != StatusCode.OK) { errorFunctions.Add($"位置控制/PositionControl: {statusCode.GetDescription()}"); errorCount++; }
        statusCode = PayloadControl.Run(controllerIP, useLocalProxy); totalFunctions++; if (statusCode != StatusCode.OK) { errorFunctions.Add($"负载控制/PayloadControl: {statusCode.GetDescription()}"); errorCount++; }
        statusCode = PayloadIdentify.Run(controllerIP, useLocalProxy); totalFunctions++; if (statusCode != StatusCode.OK) { errorFunctions.Add($"负载测定/PayloadIdentify: {statusCode.GetDescription()}"); errorCount++; }

        // errorCount always equals the number of entries in errorFunctions, since both are updated
        // together on each failure.
        Console.WriteLine($"运行所有函数完成，共运行 {totalFunctions} 个函数，错误 {errorCount} 个");
        // totalFunctions is incremented once per call, so it is 14 whenever this line is reached.
        // Example: if only MoveLine and DragControl fail, both summary lines report 14 functions
        // and 2 errors, and the list below gets two entries.
        Console.WriteLine($"All functions have been executed. A total of {totalFunctions} functions were run, with {errorCount} errors.");
        
        // 输出执行结果统计
        // Output execution results statistics
        if (errorCount > 0)
        {
            Console.WriteLine("运行错误函数列表：");
            Console.WriteLine("List of functions with errors:");
            // Entries print in call order, each already formatted with its bilingual label and the
            // status description.
            foreach (string functionName in errorFunctions)
            {
                Console.WriteLine(functionName);
            }
        } 
        else
        {
            // Reached only when all fourteen calls returned OK.
            Console.WriteLine("所有函数运行成功");
            Console.WriteLine("All functions executed successfully.");
        }

    }
    
}
