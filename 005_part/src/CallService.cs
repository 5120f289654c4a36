/*
 * Connects to the arm controller and calls the add method of MathService through the extension
 * client, passing a=1 and b=2. It prints the returned value and then disconnects. A failed connect
 * returns its code before the try block is entered, so Disconnect runs only after a successful
 * connect. The returned code favours the service call or an exception over a disconnect failure.
 */
using Lanvilia.IR;
using Lanvilia.IR.Extension;

public class CallService
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        // 创建机器人对象并连接/Create robot object and connect
        Arm arm = new Arm(controllerIP, useLocalProxy);
        StatusCode result = arm.ConnectSync();
        Console.WriteLine(result == StatusCode.OK ? "连接成功/Successfully connected." : result.GetDescription());
        if (result != StatusCode.OK)
        {
            return result;
        }
        try
        {
            IExtension extension = new Extension(controllerIP);
            
            // 准备参数/Prepare parameters
            // MathService.add 方法需要两个整数参数 a 和 b/MathService.add method requires two integer parameters a and b
            Dictionary<string, object> parameters = new Dictionary<string, object>
            {
                { "a", 1 },
                { "b", 2 }
            };
            
            (var value, result) = extension.CallService("MathService", "add", parameters);
            
            // The tuple deconstruction above overwrote result with the call's status, so the
            // earlier connect OK no longer decides this branch.
            if (result == StatusCode.OK)
            {
                Console.WriteLine("调用插件服务方法成功/Call Extension Service Method Success");
                Console.WriteLine($"调用结果/Call Result: {value}");
                // These lines print the literal inputs rather than reading them back from the
                // dictionary, so they must be changed together with it.
                Console.WriteLine($"参数/Parameters: a=1, b=2");
                Console.WriteLine($"计算结果/Calculation Result: 1 + 2 = {value}");
            }
            else
            {
                Console.WriteLine("调用插件服务方法失败/Call Extension Service Method Failed: " + result.GetDescription());
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("执行过程中发生异常/Exception occurred during execution: " + ex.Message);
            // Any exception from the extension client or the printing is turned into OtherReason
            // instead of propagating to the caller.
            result = StatusCode.OtherReason;
        }
        finally
        {
            // 退出/Exit
            StatusCode disconnectResult = arm.Disconnect();
            if (disconnectResult != StatusCode.OK)
            {
                Console.WriteLine(disconnectResult.GetDescription());
                // A disconnect error becomes the result only when everything before it succeeded,
                // so an earlier failure code is never masked.
                if (result == StatusCode.OK)
                {
                    result = disconnectResult;
                }
            }
        }
        return result;
    }
}
