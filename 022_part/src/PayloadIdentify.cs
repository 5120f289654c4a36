using System;
using System.Collections.Generic;
using Lanvilia.IR;
using Lanvilia.IR.Motion;
using Lanvilia.IR.Types;

/// <summary>
/// 负载测定
/// Payload identification
/// </summary>
public class PayloadIdentify
{
    /// <summary>
    /// 检查轴3水平后测定末端负载并打印结果/Checks that axis 3 is horizontal, then identifies the end payload and prints it
    /// </summary>
    /// <param name="controllerIP">控制器IP地址/Controller IP address</param>
    /// <param name="useLocalProxy">是否使用本地控制器代理，true-本地控制器代理，false-机器人内部代理/Whether to use local controller proxy, true-local controller proxy, false-robot internal proxy</param>
    /// <returns>操作状态码/Operation status code</returns>
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        // 获取机器人实例/Get robot instance
        Arm arm = new(controllerIP, useLocalProxy);

        // 连接机器人/Connect to robot
        StatusCode statusCode = arm.ConnectSync();
        Console.WriteLine(statusCode != StatusCode.OK ? statusCode.GetDescription() : "连接成功/Successfully connected.");
        if (statusCode != StatusCode.OK)
        {
            return statusCode;
        }

        try
        {
            (double horizontalAngle, statusCode) = arm.Motion.Payload.CheckAxisThreeHorizontal();
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("检查轴3水平失败/Check axis 3 horizontal failed: " + statusCode.GetDescription());
                return statusCode;
            }
            Console.WriteLine($"轴3水平角/Axis 3 horizontal angle: {horizontalAngle}");

            // 重量未知时为-1，轴6转动角度90度/Weight -1 when unknown, axis 6 turns 90 degrees
            statusCode = arm.Motion.Payload.InterferenceCheckForPayloadIdentify(-1, 90);
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("干涉检查失败/Interference check failed: " + statusCode.GetDescription());
                return statusCode;
            }
            Console.WriteLine("干涉检查通过/Interference check passed");

            (PayloadInfo payload, statusCode) = arm.Motion.Payload.PayloadIdentify(-1, 90);
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("负载测定失败/Payload identification failed: " + statusCode.GetDescription());
                return statusCode;
            }
            Console.WriteLine($"测定结果/Identified payload: {payload.Weight} kg, 质心/mass centre ({payload.MassCenter.X}, {payload.MassCenter.Y}, {payload.MassCenter.Z})");
        }
        catch (Exception ex)
        {
            Console.WriteLine("执行过程中发生异常/Exception occurred during execution: " + ex.Message);
            statusCode = StatusCode.OtherReason;
        }
        finally
        {
            // 断开机器人连接/Disconnect from robot
            StatusCode disconnectStatus = arm.Disconnect();
            Console.WriteLine(disconnectStatus != StatusCode.OK ? disconnectStatus.GetDescription() : "Successfully disconnected.");
        }

        return statusCode;
    }
}
