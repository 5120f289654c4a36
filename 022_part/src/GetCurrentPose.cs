using System;
using System.Collections.Generic;
using Lanvilia.IR;
using Lanvilia.IR.Motion;
using Lanvilia.IR.Types;

/// <summary>
/// 获取当前位姿
/// Get the current pose
/// </summary>
public class GetCurrentPose
{
    /// <summary>
    /// 读取机器人当前的关节位姿和笛卡尔位姿/Reads the robot's current joint pose and Cartesian pose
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
            (MotionPose jointPose, statusCode) = arm.Motion.GetCurrentPose(PoseType.Joint);
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("获取关节位姿失败/Get joint pose failed: " + statusCode.GetDescription());
                return statusCode;
            }
            Console.WriteLine("关节位姿/Joint pose: " + jointPose);

            (MotionPose cartPose, statusCode) = arm.Motion.GetCurrentPose(PoseType.Cart);
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("获取笛卡尔位姿失败/Get Cartesian pose failed: " + statusCode.GetDescription());
                return statusCode;
            }
            Console.WriteLine("笛卡尔位姿/Cartesian pose: " + cartPose);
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
