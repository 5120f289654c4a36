/*
 * Connects, switches the LED light off, waits two seconds, switches it back on, and disconnects.
 * Both switch calls run even if the first one fails. Because the second call reassigns ret, the
 * returned code reports only the switch-on result, a disconnect error, or OtherReason for an
 * exception.
 */
using Lanvilia.IR;
using System;
using System.Threading;

public class SwitchLedLight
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
            //关闭led灯
            ret = arm.SwitchLedLight(false);
            if (ret != StatusCode.OK)
            {
                Console.WriteLine("Switch Led Failed: " + ret.GetDescription());
            }
            else
            {
                Console.WriteLine("Switch Led Light Off.");
            }
            // The two-second wait blocks the thread so the off state lasts long enough to be seen
            // before the light is switched on again.
            Thread.Sleep(2000);

            //打开led灯
            ret = arm.SwitchLedLight(true);
            if (ret != StatusCode.OK)
            {
                Console.WriteLine("Switch Led Failed: " + ret.GetDescription());
            }
            else
            {
                Console.WriteLine("Switch Led Light On.");
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("执行过程中发生异常/Exception occurred during execution: " + ex.Message);
            // An exception from either switch call skips whatever remains of the sequence, so the
            // light can be left off.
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
