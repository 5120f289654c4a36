/*
 * Console entry point that asks once for a controller IP and a proxy type, then loops over a menu.
 * Each menu choice runs one of four extension-service demos, or runs all of them in sequence.
 * Every demo opens and closes its own connection, so choices share only the IP and the proxy flag.
 * A non-number, an unknown number, or 0 ends the program; 0 first runs everything and waits for a
 * key.
 */
using Lanvilia.IR;
using Lanvilia.IR.Extension;

class Program
{
    static void Main()
    {
        StatusCode result = StatusCode.OK;

        #region 设置机器人参数/Setting Robot Parameters
        // 设置IP地址和代理类型/Set IP address and proxy type
        Console.WriteLine("请输入控制器IP地址/Please enter controller IP address:");
        Console.WriteLine("直接回车使用默认值/Enter directly to use default value (默认/Default: 10.27.1.254)");
        string ipInput = Console.ReadLine();
        // An empty line, or a null from end of input, selects the default address; any other text
        // is used as entered without validation.
        string controllerIP = string.IsNullOrEmpty(ipInput) ? "10.27.1.254" : ipInput;
        
        Console.WriteLine("请选择代理类型/Please select proxy type:");
        Console.WriteLine("1 - 本地控制器代理/Local controller proxy");
        Console.WriteLine("2 - 机器人内部代理/Robot internal proxy");
        Console.WriteLine("直接回车使用默认值/Enter directly to use default value (默认/Default: 本地控制器代理/Local controller proxy)");
        string proxyInput = Console.ReadLine();
        bool useLocalProxy = true;
        // Empty or non-numeric input keeps the local proxy. Any number other than 1 selects the
        // internal proxy, so both "2" and "7" give false.
        if (!string.IsNullOrEmpty(proxyInput))
        {
            if (int.TryParse(proxyInput, out int proxyType))
            {
                useLocalProxy = proxyType == 1;
            }
        }
        
        Console.WriteLine("使用IP地址/Using IP: " + controllerIP);
        Console.WriteLine("代理类型/Proxy type: " + (useLocalProxy ? "本地代理/Local proxy" : "机器人内部代理/Robot internal proxy"));
        Console.WriteLine();
        #endregion

        #region 用户交互部分/User interaction section
        // Choices 1 to 4 run their demo and come back to the menu after a blank line; only the
        // exit paths leave this loop.
        while (true)
        {
            // 提示用户选择要执行的代码/Prompt user to select code to execute
            Console.WriteLine("输入要执行的代码序号/Enter the code number to execute：");
            Console.WriteLine("1 - GetList（获取插件服务列表）");
            Console.WriteLine("2 - Get（获取指定插件服务信息）");
            Console.WriteLine("3 - Toggle（切换插件服务状态）");
            Console.WriteLine("4 - CallService（调用插件服务方法）");
            Console.WriteLine("0 - 运行所有/Run all code");
            Console.WriteLine("其他/Other - 退出/Exit");

            // Non-numeric input breaks out of the loop, which ends Main.
            if (!int.TryParse(Console.ReadLine(), out int choice))
            {
                Console.WriteLine("输入无效，程序退出/Invalid input. Exiting program.");
                break;
            }

            switch (choice)
            {
                // Choosing 0 returns from Main after a key press instead of showing the menu
                // again.
                case 0:
                    RunAll(controllerIP, useLocalProxy);
                    Console.WriteLine("按任意键退出/Press any key to exit...");
                    Console.ReadKey();
                    return;
                case 1:
                    Console.WriteLine("获取插件服务列表/GetList: ");
                    result = GetList.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(result == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 2:
                    Console.WriteLine("获取指定插件服务信息/Get: ");
                    result = Get.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(result == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 3:
                    Console.WriteLine("切换插件服务状态/Toggle: ");
                    result = Toggle.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(result == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                case 4:
                    Console.WriteLine("调用插件服务方法/CallService: ");
                    result = CallService.Run(controllerIP, useLocalProxy);
                    Console.WriteLine(result == StatusCode.OK ? "执行成功/Execution succeeded." : "执行失败/Execution failed.");
                    break;
                // Any number outside 0 to 4, including negatives, exits at once.
                default:
                    Console.WriteLine("未知输入，程序退出/Unknown input. Program exiting.");
                    return;
            }

            Console.WriteLine();
        }
        #endregion
    }

    /// <summary>
    /// Runs the four demos in a fixed order, continues past failures, and prints a summary. Each
    /// failure adds one description to errorList and increments errorCount, so the two stay in
    /// step. totalFunctions always ends at 4.
    /// </summary>
    static void RunAll(string controllerIP, bool useLocalProxy)
    {
        StatusCode result = StatusCode.OK;
        List<string> errorList = new List<string>();
        int totalFunctions = 0;
        int errorCount = 0;
        
        Console.WriteLine("按顺序运行所有函数/Run all functions in order:");

        // Each call overwrites result; its non-OK value is recorded before the next call replaces
        // it.
        result = GetList.Run(controllerIP, useLocalProxy);
        totalFunctions++;
        if (result != StatusCode.OK) { errorList.Add("获取插件服务列表/GetList: " + result.GetDescription()); errorCount++; }

        result = Get.Run(controllerIP, useLocalProxy);
        totalFunctions++;
        if (result != StatusCode.OK) { errorList.Add("获取指定插件服务信息/Get: " + result.GetDescription()); errorCount++; }

        result = Toggle.Run(controllerIP, useLocalProxy);
        totalFunctions++;
        if (result != StatusCode.OK) { errorList.Add("切换插件服务状态/Toggle: " + result.GetDescription()); errorCount++; }

        result = CallService.Run(controllerIP, useLocalProxy);
        totalFunctions++;
        if (result != StatusCode.OK) { errorList.Add("调用插件服务方法/CallService: " + result.GetDescription()); errorCount++; }

        Console.WriteLine($"运行所有函数完成，共运行 {totalFunctions} 个函数，错误 {errorCount} 个");
        Console.WriteLine($"All functions have been executed. A total of {totalFunctions} functions were run, with {errorCount} errors.");
        
        // When errorCount is zero the success message prints instead of the error list.
        if (errorCount > 0)
        {
            Console.WriteLine("运行错误函数列表：");
            Console.WriteLine("List of functions with errors:");
            foreach (var error in errorList)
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
