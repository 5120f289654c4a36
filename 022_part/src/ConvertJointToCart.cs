using System;
using System.Collections.Generic;
using Lanvilia.IR;
using Lanvilia.IR.Motion;
using Lanvilia.IR.Types;

/// <summary>
/// 关节位姿转笛卡尔位姿
/// Convert a joint pose to a Cartesian pose
/// </summary>
public class ConvertJointToCart
{
    /// <summary>
    /// 将一个关节位姿（正解）转换为笛卡尔位姿并打印/Converts a joint pose to a Cartesian pose (forward kinematics) and prints it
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
            // 关节位姿，单位度/Joint pose in degrees
            MotionPose jointPose = new() { Pt = PoseType.Joint, Joint = new Joint { J1 = 30, J2 = 10, J5 = 90 } };
            Console.WriteLine("关节位姿/Joint pose: " + jointPose);

            (MotionPose cartPose, statusCode) = arm.Motion.ConvertJointToCart(jointPose);
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("关节转笛卡尔失败/Convert joint to Cartesian failed: " + statusCode.GetDescription());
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
