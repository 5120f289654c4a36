/*
 * Connects to a controller, reads the list of active alarms in Chinese, prints how many there are
 * and each one numbered from 1, then disconnects. Run returns a single StatusCode. If the
 * connection does not come up, that is the connect failure. Otherwise it is the first failure
 * among the query, an exception and the disconnect.
 */
using System;
using System.Collections.Generic;
using Lanvilia.IR;
using Lanvilia.IR.Types;

public class GetAllActiveAlarms
{
    /// <summary>
    /// 获取所有活动报警的示例方法
    /// Example method for getting all active alarms
    /// </summary>
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        // 初始化机器人 / Initialize robot
        Arm arm = new Arm(controllerIP, useLocalProxy);

        // 连接控制器 / Connect to controller
        var status = arm.ConnectSync();
        Console.WriteLine(status != StatusCode.OK ? status.GetDescription() : "连接成功/Successfully connected.");

        // On a failed connect the method returns at once, so neither the try block nor the
        // Disconnect call in finally runs.
        if (status != StatusCode.OK)
        {
            return status;
        }

        try
        {
            // 获取所有活动报警 / Get all active alarms
            (var aliveAlarms, status) = arm.Alarm.GetAllActiveAlarms(LanguageType.Chinese);

            if (status == StatusCode.OK)
            {
                Console.WriteLine("获取所有活动报警成功/Get All Active Alarm Success");
                Console.WriteLine($"活动报警数量/Active Alarm Count: {aliveAlarms.Count}");

                if (aliveAlarms.Count == 0)
                {
                    Console.WriteLine("当前无活动报警/No active alarms");
                }
                else
                {
                    Console.WriteLine("活动报警列表/Active Alarm List:");
                    // Entries are printed with a one-based index, so a list of three alarms is
                    // shown as 1., 2., 3.
                    for (int i = 0; i < aliveAlarms.Count; i++)
                    {
                        Console.WriteLine($"  {i + 1}. {aliveAlarms[i]}");
                    }
                }
            }
            else
            {
                Console.WriteLine("获取所有活动报警失败/Get All Active Alarm Failed: " + status.GetDescription());
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("执行过程中发生异常/Exception occurred during execution: " + ex.Message);
            // Any exception from the query or from printing is turned into OtherReason, so the
            // caller still gets a StatusCode rather than an exception.
            status = StatusCode.OtherReason;
        }
        finally
        {
            // 断开连接 / Disconnect
            var disconnectStatus = arm.Disconnect();
            if (disconnectStatus != StatusCode.OK)
            {
                Console.WriteLine(disconnectStatus.GetDescription());
                // A disconnect failure replaces the status only when everything before it
                // succeeded. An earlier failure such as OtherReason is kept, and the disconnect
                // error is only printed.
                if (status == StatusCode.OK)
                    status = disconnectStatus;
            }
        }

        return status;
    }
}
