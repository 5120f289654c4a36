/*
 * Connects to a controller, asks for the single top alarm string, and prints either that alarm or
 * a no-alarm message before disconnecting. It returns the first failing StatusCode among connect,
 * query, exception and disconnect.
 */
using System;
using Lanvilia.IR;

public class GetTopAlarm
{
    /// <summary>
    /// 获取最严重报警的示例方法
    /// Example method for getting the most severe alarm
    /// </summary>
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        // 初始化机器人 / Initialize robot
        Arm arm = new Arm(controllerIP, useLocalProxy);

        // 连接控制器 / Connect to controller
        var status = arm.ConnectSync();
        Console.WriteLine(status != StatusCode.OK ? status.GetDescription() : "连接成功/Successfully connected.");

        // Returning here skips the finally block, so no Disconnect is attempted after a failed
        // connect.
        if (status != StatusCode.OK)
        {
            return status;
        }

        try
        {
            // 获取最严重报警 / Get the most severe alarm
            (var topAlarm, status) = arm.Alarm.GetTopAlarm();

            if (status == StatusCode.OK)
            {
                Console.WriteLine("获取最严重报警成功/Get Top Alarm Success");
                // A null or empty string that comes with an OK status means there is no current
                // alarm, not an error.
                if (string.IsNullOrEmpty(topAlarm))
                {
                    Console.WriteLine("当前无报警/No current alarms");
                }
                else
                {
                    Console.WriteLine("最严重报警/Most Severe Alarm: " + topAlarm);
                }
            }
            else
            {
                Console.WriteLine("获取最严重报警失败/Get Top Alarm Failed: " + status.GetDescription());
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("执行过程中发生异常/Exception occurred during execution: " + ex.Message);
            // An exception is reported as OtherReason, and the finally block keeps that value even
            // if the disconnect also fails.
            status = StatusCode.OtherReason;
        }
        finally
        {
            // 断开连接 / Disconnect
            var disconnectStatus = arm.Disconnect();
            if (disconnectStatus != StatusCode.OK)
            {
                Console.WriteLine(disconnectStatus.GetDescription());
                // Only an otherwise successful run takes on the disconnect status, so a query or
                // exception failure stays the reported cause.
                if (status == StatusCode.OK)
                    status = disconnectStatus;
            }
        }

        return status;
    }
}
