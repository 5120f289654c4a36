/*
 * Asks once for a controller address and a proxy choice, then loops over a menu that runs the
 * callback-mode or polling-mode receiving routine, or both. Each Run call opens and closes its own
 * arm and subscription connections, so repeated menu choices are independent of one another. The
 * returned status only picks the printed success or failure text. Option 0 runs both through
 * RunAll and ends the program after a keypress; non-numeric input or an unlisted number also ends
 * it.
 */
using IR = Lanvilia.IR;

class Program
{
    static void Main()
    {
        IR.StatusCode result = IR.StatusCode.OK;
        
        // 获取用户输入的IP地址
        Console.WriteLine("请输入控制器IP地址/Please enter controller IP address:");
        Console.WriteLine("直接回车使用默认值/Enter directly to use default value (默认/Default: 10.27.1.254)");
        string ipInput = Console.ReadLine();
        // Empty input, or null once standard input has ended, picks the default address; any other
        // text is passed on as typed, without checking its format.
        string controllerIP = string.IsNullOrEmpty(ipInput) ? "10.27.1.254" : ipInput;
        
        // 获取代理类型输入
        Console.WriteLine("请选择代理类型/Please select proxy type:");
        Console.WriteLine("1 - 本地控制器代理/Local controller proxy");
        Console.WriteLine("2 - 机器人内部代理/Robot internal proxy");
        Console.WriteLine("直接回车使用默认值/Enter directly to use default value (默认/Default: 本地控制器代理/Local controller proxy)");
        string proxyInput = Console.ReadLine();
        bool useLocalProxy = true; // 默认使用本地控制器代理
        
        if (!string.IsNullOrEmpty(proxyInput))
        {
            // Only numeric input changes the default: "1" keeps the local proxy, any other integer
            // such as 2 or 7 selects the robot internal proxy, and text like "abc" leaves the
            // local proxy in place.
            if (int.TryParse(proxyInput, out int proxyType))
            {
                useLocalProxy = (proxyType == 1);
            }
        }
        
        Console.WriteLine($"使用IP地址/Using IP: {controllerIP}");
        Console.WriteLine($"代理类型/Proxy type: {(useLocalProxy ? "本地控制器代理/Local controller proxy" : "机器人内部代理/Robot internal proxy")}");
        Console.WriteLine();
        
        while (true)
        {
            Console.WriteLine("输入要执行的代码序号/Enter the code number to execute：");
            Console.WriteLine("1 - CallbackReceiving（回调方式接收消息）");
            Console.WriteLine("2 - PollingReceiving（轮询方式接收消息）");
            Console.WriteLine("0 - 运行所有/Run all code");
            Console.WriteLine("其他/Other - 退出/Exit");

            // Input that is not a number ends the program at once instead of prompting again.
            if (!int.TryParse(Console.ReadLine(), out int input))
            {
                Console.WriteLine("输入无效，程序退出/Invalid input. Exiting program.");
                return;
            }

            switch (input)
            {
                case 0:
                    // Unlike options 1 and 2, this choice does not return to the menu afterwards.
                    RunAll(controllerIP, useLocalProxy);
                    Console.WriteLine("按任意键退出/Press any key to exit...");
                    Console.ReadKey();
                    return;
                case 1: 
                    Console.WriteLine("回调方式接收消息/CallbackReceiving: ");
                    result = CallbackReceiving.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(result == IR.StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 2: 
                    Console.WriteLine("轮询方式接收消息/PollingReceiving: ");
                    result = PollingReceiving.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(result == IR.StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                default: 
                    Console.WriteLine("未知输入，程序退出/Unknown input. Program exiting.");
                    return;
            }
            Console.WriteLine();
        }
    }

    // 统计执行结果
    private static void RunAll(string controllerIP, bool useLocalProxy)
    {
        // Both routines run in a fixed order, callback first, and the second still runs when the
        // first fails. For example, if only polling returns OtherReason, totalRuns is 2,
        // errorCount is 1 and one line is listed.
        IR.StatusCode result = IR.StatusCode.OK;
        var messages = new List<string>();
        int totalRuns = 0;
        int errorCount = 0;
        Console.WriteLine("按顺序运行所有函数/Run all functions in order:");

        // CallbackReceiving（回调方式接收消息）
        result = CallbackReceiving.Run(controllerIP, useLocalProxy);
        totalRuns++;
        if (result != IR.StatusCode.OK)
        {
            messages.Add("回调方式接收消息/CallbackReceiving" + ": " + result.GetDescription());
            errorCount++;
        }

        // PollingReceiving（轮询方式接收消息）
        result = PollingReceiving.Run(controllerIP, useLocalProxy);
        totalRuns++;
        if (result != IR.StatusCode.OK)
        {
            messages.Add("轮询方式接收消息/PollingReceiving" + ": " + result.GetDescription());
            errorCount++;
        }

        // 输出执行结果
        Console.WriteLine($"运行所有函数完成，共运行 {totalRuns} 个函数，错误 {errorCount} 个");
        Console.WriteLine($"All functions have been executed. A total of {totalRuns} functions were run, with {errorCount} errors.");
        // The list of failures is printed only when errorCount is above zero; otherwise only the
        // success lines appear.
        if (errorCount > 0)
        {
            Console.WriteLine("运行错误函数列表：");
            Console.WriteLine("List of functions with errors:");
            foreach (var message in messages)
            {
                Console.WriteLine(message);
            }
        }
        else
        {
            Console.WriteLine("所有函数运行成功");
            Console.WriteLine("All functions executed successfully.");
        }
    }
}
