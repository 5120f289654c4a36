/*
 * Connects to the controller, queries its control state, prints that state on success, and
 * disconnects in the finally block. The result is the connect failure, the query status,
 * OtherReason for an exception, or the disconnect error when the query itself returned OK.
 */
using Lanvilia.IR;
using Lanvilia.IR.Types;
using System;

public class GetCtrlState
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
            //获取机器人控制器状态
            (var ctrlState, ret) = arm.GetCtrlState();
            // From here ret holds the query status rather than the connect status. ctrlState is
            // printed by string concatenation, which uses its ToString, and only when the status
            // is OK.
            if (ret != StatusCode.OK)
            {
                Console.WriteLine("Get CtrlState Failed: " + ret.GetDescription());
            }
            else
            {
                Console.WriteLine("CtrlState: " + ctrlState);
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
