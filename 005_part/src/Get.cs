/*
 * Connects to the controller, asks the extension client for information about the service named
 * MathService, prints it and disconnects. A failed connect returns immediately without calling
 * Disconnect. Any exception is reported as OtherReason.
 */
using Lanvilia.IR;
using Lanvilia.IR.Extension;

public class Get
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
            
            (var value, result) = extension.Get("MathService");
            
            // Here result holds the status of the Get call, since the deconstruction above
            // reassigned it.
            if (result == StatusCode.OK)
            {
                Console.WriteLine("获取插件服务信息成功/Get Extension Service Info Success");
                Console.WriteLine($"插件服务信息/Extension Service Info: {value}");
            }
            else
            {
                Console.WriteLine("获取插件服务信息失败/Get Extension Service Info Failed: " + result.GetDescription());
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("执行过程中发生异常/Exception occurred during execution: " + ex.Message);
            result = StatusCode.OtherReason;
        }
        finally
        {
            // 退出/Exit
            StatusCode disconnectResult = arm.Disconnect();
            if (disconnectResult != StatusCode.OK)
            {
                Console.WriteLine(disconnectResult.GetDescription());
                // A disconnect failure becomes the return value only if the lookup succeeded;
                // otherwise the lookup's code is kept.
                if (result == StatusCode.OK)
                {
                    result = disconnectResult;
                }
            }
        }
        return result;
    }
}
