/*
 * Connects, queries the servo power state, prints it if the query returns OK, and disconnects in
 * the finally block. A failed connect skips the query and disconnect entirely. A failing query
 * keeps its own code even if the disconnect also fails, because the disconnect only overrides an
 * OK result.
 */
using Lanvilia.IR;
using Lanvilia.IR.Types;
using System;

public class GetServoState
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
            //获取机器人的上电状态
            (var servoState, ret) = arm.GetServoState();
            // Reusing ret in the tuple means the connect status is discarded. servoState is
            // printed only on success, converted to text by string concatenation.
            if (ret != StatusCode.OK)
            {
                Console.WriteLine("Get ServoState Failed: " + ret.GetDescription());
            }
            else
            {
                Console.WriteLine("ServoState: " + servoState);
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
