/*
 * Connects to the controller, reads its version, prints it on success, and disconnects afterwards.
 * Returns the connect failure if there is one. Otherwise it returns the version query's status, or
 * OtherReason when an exception is thrown. A disconnect error is substituted only when the query
 * had returned OK.
 */
using Lanvilia.IR;
using System;

public class GetVersion
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        var arm = new Arm(controllerIP, useLocalProxy);

        //连接机器人
        var ret = arm.Connect().GetAwaiter().GetResult();
        if (ret != StatusCode.OK)
        {
            Console.WriteLine("Connect Robot Failed: " + ret.GetDescription());
            return ret;
        }

        try
        {
            //获取机器人控制器版本
            (var version, ret) = arm.GetVersion();
            // ret is overwritten by the tuple assignment above, so this check and the final return
            // both refer to the version query.
            if (ret != StatusCode.OK)
            {
                Console.WriteLine("Get version Failed: " + ret.GetDescription());
            }
            else
            {
                Console.WriteLine("Version: " + version);
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("执行过程中发生异常/Exception occurred during execution: " + ex.Message);
            ret = StatusCode.OtherReason;
        }
        finally
        {
            //断开机器人连接
            var disconnectStatus = arm.Disconnect();
            if (disconnectStatus != StatusCode.OK)
            {
                Console.WriteLine(disconnectStatus.GetDescription());
                if (ret == StatusCode.OK)
                    ret = disconnectStatus;
            }
        }

        return ret;
    }
}
