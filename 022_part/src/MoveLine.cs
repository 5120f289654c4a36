using System;
using System.Collections.Generic;
using Lanvilia.IR;
using Lanvilia.IR.Motion;
using Lanvilia.IR.Types;

/// <summary>
/// 直线运动
/// Linear motion
/// </summary>
public class MoveLine
{
    /// <summary>
    /// 从当前位置沿X方向直线运动50mm，再读取当前位姿/Moves 50 mm along X in a straight line from the current position, then reads the current pose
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
            (MotionPose target, statusCode) = arm.Motion.GetCurrentPose(PoseType.Cart);
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("获取当前位姿失败/Get current pose failed: " + statusCode.GetDescription());
                return statusCode;
            }
            Console.WriteLine("起始位姿/Start pose: " + target);

            // 目标点：X方向+50mm/Target: +50 mm along X
            target.CartData.Position.X += 50;

            // 速度单位mm/s，1~4000/Velocity in mm/s, 1 to 4000
            statusCode = arm.Motion.MoveLine(target, 100, 0.5);
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("直线运动失败/Move line failed: " + statusCode.GetDescription());
                return statusCode;
            }
            Console.WriteLine("直线运动成功/Move line succeeded");

            (MotionPose current, statusCode) = arm.Motion.GetCurrentPose(PoseType.Cart);
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("获取当前位姿失败/Get current pose failed: " + statusCode.GetDescription());
                return statusCode;
            }
            Console.WriteLine("当前位姿/Current pose: " + current);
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
