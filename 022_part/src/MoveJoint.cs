using System;
using System.Collections.Generic;
using Lanvilia.IR;
using Lanvilia.IR.Motion;
using Lanvilia.IR.Types;

/// <summary>
/// 关节运动
/// Joint motion
/// </summary>
public class MoveJoint
{
    /// <summary>
    /// 以关节插补运动到目标关节位姿，再读取当前位姿/Moves to a target joint pose by joint interpolation, then reads the current pose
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
            // 目标关节位姿，单位度；轴3保持水平/Target joint pose in degrees; axis 3 stays horizontal
            MotionPose target = new() { Pt = PoseType.Joint, Joint = new Joint { J1 = 10, J2 = -10, J5 = 90 } };

            // 速度倍率0~1，加速度倍率0~1.2/Velocity ratio 0 to 1, acceleration ratio 0 to 1.2
            statusCode = arm.Motion.MoveJoint(target, 0.5, 0.5);
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("关节运动失败/Move joint failed: " + statusCode.GetDescription());
                return statusCode;
            }
            Console.WriteLine("关节运动成功/Move joint succeeded");

            (MotionPose current, statusCode) = arm.Motion.GetCurrentPose(PoseType.Joint);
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
