/*
 * Connects to the controller, retrieves the list of extension services, prints the count and each
 * entry, and disconnects. It follows the same shape as the other Run methods. A failed connect
 * returns early, any exception becomes OtherReason, and a disconnect error is returned only if
 * nothing failed before it.
 */
using Lanvilia.IR;
using Lanvilia.IR.Extension;

public class GetList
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

            (var value, result) = extension.GetList();
            
            if (result == StatusCode.OK)
                {
                    Console.WriteLine("获取插件服务列表成功/Get Extension Service List Success");
                    Console.WriteLine($"插件服务数量/Extension Service Count: {value.Count}");
                    // An empty list still counts as success; only a notice is printed in place of
                    // entries.
                    if (value.Count == 0)
                    {
                        Console.WriteLine("当前无插件服务/No extension services available");
                    }
                    else
                    {
                        Console.WriteLine("插件服务列表/Extension Service List:");
                        for (int i = 0; i < value.Count; i++)
                        {
                            // Adding one gives one-based numbering, so the entry at index 0 prints
                            // as "  1. " followed by its string form.
                            Console.WriteLine($"  {i + 1}. {value[i]}");
                        }
                    }
                }
                else
                {
                    Console.WriteLine("获取插件服务列表失败/Get Extension Service List Failed: " + result.GetDescription());
                }
        }
        catch (Exception ex)
        {
            Console.WriteLine("执行过程中发生异常/Exception occurred during execution: " + ex.Message);
            // Any exception raised while reading or printing the list also lands here, so the
            // caller sees OtherReason, not the exception.
            result = StatusCode.OtherReason;
        }
        finally
        {
            // 退出/Exit
            StatusCode disconnectResult = arm.Disconnect();
            if (disconnectResult != StatusCode.OK)
            {
                Console.WriteLine(disconnectResult.GetDescription());
                // The list call's own failure code takes precedence over a disconnect error.
                if (result == StatusCode.OK)
                {
                    result = disconnectResult;
                }
            }
        }
        return result;
    }
}
