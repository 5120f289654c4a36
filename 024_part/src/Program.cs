/*
 * Console menu that asks once for a controller address and a proxy type, then repeatedly runs one
 * of three jogging examples chosen by number. Non-numeric input or a number outside 0–3 ends the
 * program. Option 0 hands the same two settings to RunAll, which runs all three examples in a
 * fixed order, tallies the failures, prints a summary and ends the program after a key press. Each
 * example connects and disconnects on its own, so runs share only the address and the proxy flag.
 */
using Lanvilia.IR;

class Program
{
    static void Main()
    {
        // Each menu case overwrites this value, and it is used only to print success or failure
        // for that single run.
        StatusCode statusCode = StatusCode.OK;

        // 获取用户输入的IP地址(如果直接回车则使用默认值)
        Console.WriteLine("请输入控制器IP地址/Please enter controller IP address:");
        Console.WriteLine("直接回车使用默认值/Enter directly to use default value (默认/Default: 10.27.1.254)");
        string? userIP = Console.ReadLine();
        // An empty line, or null at end of input, selects the default address. Whitespace-only
        // text is not empty and is used as entered.
        string controllerIP = string.IsNullOrEmpty(userIP) ? "10.27.1.254" : userIP;

        // 获取用户输入的代理类型(如果直接回车则使用默认值)
        Console.WriteLine("请选择代理类型/Please select proxy type:");
        Console.WriteLine("1 - 本地控制器代理/Local controller proxy");
        Console.WriteLine("2 - 机器人内部代理/Robot internal proxy");
        Console.WriteLine("直接回车使用默认值/Enter directly to use default value (默认/Default: 本地控制器代理/Local controller proxy)");
        string? proxyType = Console.ReadLine();
        bool useLocalProxy = true;
        // Empty input skips parsing and keeps the local proxy default.
        if (!string.IsNullOrEmpty(proxyType))
        {
            if (int.TryParse(proxyType, out int type))
            {
                // Any number other than 1, such as 2 or 7, selects the robot internal proxy, while
                // non-numeric text fails TryParse and leaves the local proxy selected.
                useLocalProxy = (type == 1);
            }
        }

        Console.WriteLine($"使用IP地址/Using IP: {controllerIP}");
        Console.WriteLine($"代理类型/Proxy type: {(useLocalProxy ? "本地控制器代理/Local controller proxy" : "机器人内部代理/Robot internal proxy")}");
        Console.WriteLine();

        while (true)
        {
            Console.WriteLine("输入要执行的代码序号/Enter the code number to execute：");
            Console.WriteLine("1 - ContinuousJogging（连续示教运动）");
            Console.WriteLine("2 - StepJogging（单步示教运动）");
            Console.WriteLine("3 - MultiJogging（多轴示教运动）");
            Console.WriteLine("0 - 运行所有/Run all code");
            Console.WriteLine("其他/Other - 退出/Exit");

            // Non-numeric input, including an empty line, ends the program instead of showing the
            // menu again.
            if (!int.TryParse(Console.ReadLine(), out int input))
            {
                Console.WriteLine("输入无效，程序退出/Invalid input. Exiting program.");
                return; // 输入无效，退出程序
            }

            switch (input)
            {
                case 0:
                    RunAll(controllerIP, useLocalProxy);
                    Console.WriteLine("按任意键退出/Press any key to exit...");
                    Console.ReadKey();
                    // Option 0 ends the program after a key press instead of returning to the
                    // menu.
                    return; // 运行所有函数，结束
                case 1:
                    Console.WriteLine("连续示教运动/ContinuousJogging: ");
                    statusCode = ContinuousJogging.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(statusCode == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 2:
                    Console.WriteLine("单步示教运动/StepJogging: ");
                    statusCode = StepJogging.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(statusCode == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 3:
                    Console.WriteLine("多轴示教运动/MultiJogging: ");
                    statusCode = MultiJogging.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(statusCode == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                // Any other number, such as 4 or -1, also ends the program.
                default:
                    Console.WriteLine("未知输入，程序退出/Unknown input. Program exiting.");
                    return; // 未知输入，退出程序
            }
            Console.WriteLine();
        }
    }

    /// <summary>
    /// Runs the three examples in a fixed order and continues past failures. Each example opens its
    /// own connection, so one failed run does not stop the next.
    /// </summary>
    static void RunAll(string controllerIP, bool useLocalProxy)
    {
        StatusCode statusCode = StatusCode.OK;
        // 初始化一个列表来存储运行错误的函数及其返回值
        List<string> errorFunctions = new();
        int totalFunctions = 0;
        // errorFunctionCount always equals errorFunctions.Count, and totalFunctions ends at 3.
        int errorFunctionCount = 0; // 错误函数的数量

        Console.WriteLine("按顺序运行所有函数/Run all functions in order:");
     
        // 调用 ContinuousJogging 方法
        statusCode = ContinuousJogging.Run(controllerIP, useLocalProxy);
        totalFunctions++;
        if (statusCode != StatusCode.OK)
        {
            // Each entry pairs the example name with its status description. For example, if only
            // StepJogging fails, the summary reports 3 functions with 1 error and lists that
            // single line.
            errorFunctions.Add("连续示教运动/ContinuousJogging: " + statusCode.GetDescription());
            errorFunctionCount++;
        }

     
        // 调用 StepJogging 方法
        statusCode = StepJogging.Run(controllerIP, useLocalProxy);
        totalFunctions++;
        if (statusCode != StatusCode.OK)
        {
            errorFunctions.Add("单步示教运动/StepJogging: " + statusCode.GetDescription());
            errorFunctionCount++;
        }

     
        // 调用 MultiJogging 方法
        statusCode = MultiJogging.Run(controllerIP, useLocalProxy);
        totalFunctions++;
        if (statusCode != StatusCode.OK)
        {
            errorFunctions.Add("多轴示教运动/MultiJogging: " + statusCode.GetDescription());
            errorFunctionCount++;
        }


        Console.WriteLine($"运行所有函数完成，共运行 {totalFunctions} 个函数，错误 {errorFunctionCount} 个");
        Console.WriteLine($"All functions have been executed. A total of {totalFunctions} functions were run, with {errorFunctionCount} errors.");

        // 如果有错误的函数，打印其返回值
        if (errorFunctionCount > 0)
        {
            Console.WriteLine("运行错误函数列表：");
            Console.WriteLine("List of functions with errors:");
            foreach (var errorFunction in errorFunctions)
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
}
