using System;
using System.Collections.Generic;
using Lanvilia.IR;
using Lanvilia.IR.Motion;
using Lanvilia.IR.Types;

/// <summary>
/// 圆弧运动
/// Circular motion
/// </summary>
public class MoveCircle
{
    /// <summary>
    /// 从当前位置经过中间点做圆弧运动到终点，再读取当前位姿/Moves along an arc through a via point to an end point from the current position, then reads the current pose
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
            (MotionPose start, statusCode) = arm.Motion.GetCurrentPose(PoseType.Cart);
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("获取当前位姿失败/Get current pose failed: " + statusCode.GetDescription());
                return statusCode;
            }
            Console.WriteLine("起始位姿/Start pose: " + start);

            // 中间点和终点，在XY平面内/Via point and end point, in the XY plane
            Position p = start.CartData.Position;
            MotionPose via = new() { Pt = PoseType.Cart };
            via.CartData.Position = new Position(p.X + 25, p.Y + 25, p.Z, p.A, p.B, p.C);
            MotionPose end = new() { Pt = PoseType.Cart };
            end.CartData.Position = new Position(p.X + 50, p.Y, p.Z, p.A, p.B, p.C);

            statusCode = arm.Motion.MoveCircle(via, end, 100, 0.5);
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("圆弧运动失败/Move circle failed: " + statusCode.GetDescription());
                return statusCode;
            }
            Console.WriteLine("圆弧运动成功/Move circle succeeded");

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
