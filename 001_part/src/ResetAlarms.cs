/*
 * Connects to a controller, issues one reset of alarms, prints the outcome and disconnects. Like
 * the other two examples, it opens and closes its own connection on every call and reports the
 * first failing StatusCode.
 */
using System;
using Lanvilia.IR;

public class ResetAlarms
{
    /// <summary>
    /// 复位错误的示例方法
    /// Example method for resetting alarms
    /// </summary>
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        // 初始化机器人 / Initialize robot
        Arm arm = new Arm(controllerIP, useLocalProxy);

        // 连接控制器 / Connect to controller
        var status = arm.ConnectSync();
        Console.WriteLine(status != StatusCode.OK ? status.GetDescription() : "连接成功/Successfully connected.");

        // No try block has been entered yet, so an early return here leaves Disconnect uncalled.
        if (status != StatusCode.OK)
        {
            return status;
        }

        try
        {
            // 复位所有错误，包括报警和错误 / Reset all alarms, including alarms and errors
            status = arm.Alarm.ResetAlarms();

            if (status == StatusCode.OK)
            {
                Console.WriteLine("复位错误成功/Reset Alarms Success");
                Console.WriteLine("所有报警已复位/All alarms have been reset");
            }
            else
            {
                Console.WriteLine("复位错误失败/Reset Alarms Failed: " + status.GetDescription());
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("执行过程中发生异常/Exception occurred during execution: " + ex.Message);
            // An exception from the reset call becomes OtherReason, which the finally block will
            // not overwrite with a disconnect error.
            status = StatusCode.OtherReason;
        }
        finally
        {
            // 断开连接 / Disconnect
            var disconnectStatus = arm.Disconnect();
            if (disconnectStatus != StatusCode.OK)
            {
                Console.WriteLine(disconnectStatus.GetDescription());
                // After a successful reset, a failed disconnect still makes the whole call report
                // failure.
                if (status == StatusCode.OK)
                    status = disconnectStatus;
            }
        }

        return status;
    }
}
