/*
 * Connects to the controller, sets digital output 1 to 1 and prints the result, returning one
 * StatusCode. A connection failure is returned as is. Otherwise the result is the write status, or
 * OtherReason on an exception, and a disconnect failure replaces it only when everything before
 * was OK.
 */
using Lanvilia.IR;
using Lanvilia.IR.Types;
using System;

public class WriteSignal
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
            // 设置DO[1]信号为ON/Set DO[1] signal to ON
            SignalType signalType = SignalType.DO;
            int signalIndex = 1;
            int value = 1;

            status = arm.Signals.Write(signalType, signalIndex, value);
            // The write status becomes the method's status so a write failure is reported even
            // when disconnecting succeeds.
            if (status == StatusCode.OK)
            {
                Console.WriteLine("写入IO信号成功/Write Signal Success");
                Console.WriteLine($"{signalType}：{signalIndex} 设置为/set to value {value}");
                // Because the written value is fixed at 1, this line always reports high level.
                Console.WriteLine($"信号状态/Signal Status: {(value == 1 ? "高电平/High Level" : "低电平/Low Level")}");
            }
            else
            {
                Console.WriteLine("写入IO信号失败/Write Signal Failed: " + status.GetDescription());
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine($"执行过程中发生异常/Exception occurred during execution: {ex.Message}");
            // Any exception from the write or from printing becomes OtherReason, and the
            // disconnect in finally still runs.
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
