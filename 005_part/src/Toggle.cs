/*
 * Connects to the controller, asks the extension client to toggle the state of the MathService
 * service, reports the outcome and disconnects. The returned code comes from the toggle unless an
 * exception replaces it with OtherReason, or a disconnect error replaces a successful toggle. A
 * failed connect returns before any of this.
 */
using Lanvilia.IR;
using Lanvilia.IR.Extension;

public class Toggle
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
            
           // Toggle yields only a status, unlike Get and GetList, so result is assigned directly
           // rather than deconstructed.
           result = extension.Toggle("MathService");
            
            if (result == StatusCode.OK)
                {
                    Console.WriteLine("切换插件服务状态成功/Toggle Extension Service Status Success");
                    // The message does not say which state the service is now in, since the call
                    // returns no state.
                    Console.WriteLine($"插件服务状态已切换/Extension service status has been toggled");
                }
                else
                {
                    Console.WriteLine("切换插件服务状态失败/Toggle Extension Service Status Failed: " + result.GetDescription());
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
                // A disconnect error is returned only when the toggle succeeded; a failed toggle
                // keeps its own code.
                if (result == StatusCode.OK)
                {
                    result = disconnectResult;
                }
            }
        }
        return result;
    }
}
