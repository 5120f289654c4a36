/*
 * Connects to the controller, reads the robot state, prints it when the read succeeds, then
 * disconnects. Errors are ranked in order: the connect failure returns first, then the read status
 * or OtherReason for an exception, and a disconnect error only replaces an OK result.
 */
using Lanvilia.IR;
using Lanvilia.IR.Types;
using System;

public class GetRobotState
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
            //获取机器人状态
            (var robotState, ret) = arm.GetRobotState();
            // ret was just replaced by the read status, so this branch decides both the printed
            // message and what Run returns unless the disconnect later fails.
            if (ret != StatusCode.OK)
            {
                Console.WriteLine("Get RobotState Failed: " + ret.GetDescription());
            }
            else
            {
                Console.WriteLine("RobotState: " + robotState);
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
