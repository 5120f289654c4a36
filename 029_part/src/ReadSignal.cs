/*
 * Connects to the controller, reads digital input 1 once, prints its value and level, and returns
 * one StatusCode. A connection failure is returned as is. Otherwise the result is the read status,
 * or OtherReason on an exception, and a disconnect failure replaces it only when everything before
 * was OK.
 */
using Lanvilia.IR;
using Lanvilia.IR.Types;
using System;

public class ReadSignal
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        // 创建Arm实例并连接机器人/Create Arm instance and connect to robot
        Arm arm = new Arm(controllerIP, useLocalProxy);
        StatusCode status = arm.ConnectSync();
        Console.WriteLine(status == StatusCode.OK ? "连接成功/Successfully connected." : status.GetDescription());

        // A failed connection returns at once, so Disconnect is only called after a connection has
        // been made.
        if (status != StatusCode.OK)
        {
            return status;
        }

        try
        {
            // 读取DI[1]信号/Read DI[1] signal
            SignalType signalType = SignalType.DI;
            int signalIndex = 1;

            (var value, status) = arm.Signals.Read(signalType, signalIndex);
            // The read status becomes the method's status so a read failure is reported even when
            // disconnecting succeeds.
            if (status == StatusCode.OK)
            {
                Console.WriteLine("读取IO信号成功/Read Signal Success");
                Console.WriteLine($"{signalType}：{signalIndex} 的值为/has value {value}");
                // Only a value of 1 is shown as high; any other value, including zero, is shown as
                // low.
                Console.WriteLine($"信号状态/Signal Status: {(value == 1 ? "高电平/High Level" : "低电平/Low Level")}");
            }
            else
            {
                Console.WriteLine("读取IO信号失败/Read Signal Failed: " + status.GetDescription());
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine($"执行过程中发生异常/Exception occurred during execution: {ex.Message}");
            // Any exception from the read or from printing becomes OtherReason, and the disconnect
            // in finally still runs.
            status = StatusCode.OtherReason;
        }
        finally
        {
            StatusCode statusDisconnect = arm.Disconnect();
            if (statusDisconnect != StatusCode.OK)
            {
                Console.WriteLine(statusDisconnect.GetDescription());
                if (status == StatusCode.OK) status = statusDisconnect;
            }
        }

        return status;
    }
}
