/*
 * Connects a RobotService to the given controller, then runs a tool-frame move and a joint-space
 * move through static calls, and disposes the service when Run returns.
 */
using System;
using Lanvilia.IR.Runtime.UserProg;


using Lanvilia.IR;
using Lanvilia.IR.API;
using Lanvilia.IR.API.WorkCoor;

/// <summary>
/// 示例程序：
/// ① 使用工具坐标系驱动机械臂到指定姿态
/// ② 切换到关节空间运动
/// </summary>
public class TFCoordinateTest
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        using var robotService = new RobotService(controllerIP, useLocalProxy);
        // Each later call overwrites r, so Run returns only the MoveAXIS status.
        var r = robotService.Connect();

        Console.WriteLine("\n--- ① 工具坐标系运动测试 ---");
        // 通过工具坐标系接口驱动机械臂执行 TCF 运动
        r = RobotCoordinatorInterface.MoveTCF();

        Console.WriteLine("\n--- ② 关节空间运动测试 ---");
        // 通过关节空间接口驱动机械臂执行 AXIS 运动
        r = RobotCoordinatorInterface.MoveAXIS();

        return r;
    }
}
