/*
 * Connects to the controller and runs a servo soft reset, then servo off, then servo on, pausing
 * three seconds after each command, then disconnects. Every step runs even when the one before it
 * failed, and each failure is only printed. Because ret is overwritten at each step, the returned
 * code reflects ServoOn unless an exception or the disconnect changes it.
 */
using Lanvilia.IR;
using System;
using System.Threading;

public class ServoOperation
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
            //伺服软复位
            ret = arm.ServoReset();
            if (ret != StatusCode.OK)
            {
                Console.WriteLine("Servo Reset Failed: " + ret.GetDescription());
            }
            else
            {
                Console.WriteLine("Servo Reset Success.");
            }
            // Each pause blocks the calling thread, so with all three the routine takes at least
            // nine seconds after connecting.
            Thread.Sleep(3000);

            //机器人下电
            ret = arm.ServoOff();
            if (ret != StatusCode.OK)
            {
                Console.WriteLine("Servo Off Failed: " + ret.GetDescription());
            }
            else
            {
                Console.WriteLine("Servo Off Success.");
            }
            Thread.Sleep(3000);

            //机器人上电
            ret = arm.ServoOn();
            if (ret != StatusCode.OK)
            {
                Console.WriteLine("Servo On Failed: " + ret.GetDescription());
            }
            else
            {
                Console.WriteLine("Servo On Success.");
            }
            Thread.Sleep(3000);
        }
        catch (Exception ex)
        {
            Console.WriteLine("执行过程中发生异常/Exception occurred during execution: " + ex.Message);
            // An exception in any step skips the remaining steps and pauses, and is reported as
            // OtherReason.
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
