/*
 * Connects to the controller, sends an emergency stop, prints whether it worked, and disconnects
 * in the finally block once connected. The stop's status takes priority over the disconnect's. So
 * if the stop fails and the disconnect also fails, the stop's code is returned and the
 * disconnect's description is only printed.
 */
using Lanvilia.IR;
using System;

public class Estop
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        var arm = new Arm(controllerIP, useLocalProxy);

        //连接机器人
        var ret = arm.Connect().GetAwaiter().GetResult();
        // The blocking connect runs before the try block, so an exception thrown by the connect
        // task is not caught here and leaves Run.
        if (ret != StatusCode.OK)
        {
            Console.WriteLine("Connect Robot Failed: " + ret.GetDescription());
            return ret;
        }
        try
        {
            //机器人紧急停止
            ret = arm.Estop();
            // ret now holds the stop result instead of the connect result, so a later disconnect
            // error is kept only when this is OK.
            if (ret != StatusCode.OK)
            {
                Console.WriteLine("Emergency Stop Failed: " + ret.GetDescription());
            }
            else
            {
                Console.WriteLine("Emergency Stop Success");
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
