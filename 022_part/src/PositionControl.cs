using System;
using System.Collections.Generic;
using Lanvilia.IR;
using Lanvilia.IR.Motion;
using Lanvilia.IR.Types;

/// <summary>
/// 位置控制
/// Position control
/// </summary>
public class PositionControl
{
    /// <summary>
    /// 进入位置控制模式，设置位置控制参数后退出/Enters position control, sets its parameters and exits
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
            statusCode = arm.Motion.EnterPositionControl();
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("进入位置控制失败/Enter position control failed: " + statusCode.GetDescription());
                return statusCode;
            }
            Console.WriteLine("进入位置控制成功/Entered position control");

            // 最大超时次数、超时(ms)、腕部肘部阈值、肩部阈值/Max timeout count, timeout (ms), wrist/elbow threshold, shoulder threshold
            statusCode = arm.Motion.SetPositionTrajectoryParams(10, 20, 10, 10);
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("设置位置控制参数失败/Set position control parameters failed: " + statusCode.GetDescription());
                return statusCode;
            }
            Console.WriteLine("设置位置控制参数成功/Set position control parameters succeeded");

            statusCode = arm.Motion.ExitPositionControl();
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("退出位置控制失败/Exit position control failed: " + statusCode.GetDescription());
                return statusCode;
            }
            Console.WriteLine("退出位置控制成功/Exited position control");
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
