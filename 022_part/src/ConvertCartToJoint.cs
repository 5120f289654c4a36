using System;
using System.Collections.Generic;
using Lanvilia.IR;
using Lanvilia.IR.Motion;
using Lanvilia.IR.Types;

/// <summary>
/// 笛卡尔位姿转关节位姿
/// Convert a Cartesian pose to a joint pose
/// </summary>
public class ConvertCartToJoint
{
    /// <summary>
    /// 将一个笛卡尔位姿（逆解）转换为关节位姿并打印/Converts a Cartesian pose to joints (inverse kinematics) and prints it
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
            // 笛卡尔位姿，X、Y、Z单位mm，A、B、C单位度/Cartesian pose, X, Y, Z in mm, A, B, C in degrees
            MotionPose cartPose = new() { Pt = PoseType.Cart };
            cartPose.CartData.Position = new Position(300, 100, 0, 0, 90, 0);
            Console.WriteLine("笛卡尔位姿/Cartesian pose: " + cartPose);

            (MotionPose jointPose, statusCode) = arm.Motion.ConvertCartToJoint(cartPose);
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("笛卡尔转关节失败/Convert Cartesian to joint failed: " + statusCode.GetDescription());
                return statusCode;
            }
            Console.WriteLine("关节位姿/Joint pose: " + jointPose);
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
