using System;
using Lanvilia.IR;
using Lanvilia.IR.Types;

/// <summary>
/// 设置机器人运动参数函数实现类
/// Set robot motion parameters function implementation class
/// 
/// 该类演示了如何设置机器人的各种运动参数，包括速度、加速度、工具坐标系等
/// This class demonstrates how to set various robot motion parameters, including speed, acceleration, tool coordinate system, etc.
/// </summary>
public class SetMotionParameters
{
    /// <summary>
    /// 设置机器人参数函数
    /// 功能：设置机器人运动参数（速度、加速度、工具坐标系等）
    /// </summary>
    /// <param name="controllerIP">控制器IP地址/Controller IP address</param>
    /// <param name="useLocalProxy">是否使用本地控制器代理，true-本地控制器代理，false-机器人内部代理/Whether to use local controller proxy, true-local controller proxy, false-robot internal proxy</param>
    /// <returns>操作状态码/Operation status code</returns>
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        // 获取机器人实例
        // Get robot instance
        Arm arm = new(controllerIP, useLocalProxy);

        // 连接机器人
        // Connect to robot
        StatusCode statusCode = arm.ConnectSync();

        // A failed connection returns at once, skipping the settings and the disconnect in
        // finally.
        Console.WriteLine(statusCode != StatusCode.OK ? statusCode.GetDescription() : "连接成功/Successfully connected.");

        if (statusCode != StatusCode.OK)
        {
            return statusCode;
        }

        try
        {
            // 设置机器人运动参数
            // Set robot motion parameters
            // The first setting that fails is the result, even when later ones succeed.
            StatusCode? firstFailure = null;
            
            // 设置OVC - 过程速度百分比（0-1）
            // Set OVC - Process speed percentage (0-1)
            statusCode = arm.Motion.SetOVC(0.5);
            if (statusCode == StatusCode.OK)
            {
                Console.WriteLine("设置OVC成功");
            }
            else
            {
                Console.WriteLine("设置OVC失败: " + statusCode.GetDescription());
                firstFailure ??= statusCode;
            }
            
            // 设置OAC - 过程加速度百分比（0-1）
            // Set OAC - Process acceleration percentage (0-1)
            statusCode = arm.Motion.SetOAC(0.8);
            if (statusCode == StatusCode.OK)
            {
                Console.WriteLine("设置OAC成功");
            }
            else
            {
                Console.WriteLine("设置OAC失败: " + statusCode.GetDescription());
                firstFailure ??= statusCode;
            }
            
            // 设置TF - 工具坐标系编号
            // Set TF - Tool coordinate system number
            statusCode = arm.Motion.SetTF(2);
            if (statusCode == StatusCode.OK)
            {
                Console.WriteLine("设置TF成功");
            }
            else
            {
                Console.WriteLine("设置TF失败: " + statusCode.GetDescription());
                firstFailure ??= statusCode;
            }
            
            // 设置UF - 用户坐标系编号
            // Set UF - User coordinate system number
            statusCode = arm.Motion.SetUF(1);
            if (statusCode == StatusCode.OK)
            {
                Console.WriteLine("设置UF成功");
            }
            else
            {
                Console.WriteLine("设置UF失败: " + statusCode.GetDescription());
                firstFailure ??= statusCode;
            }
            
            // 设置TCS - 运动时坐标系类型
            // Set TCS - Coordinate system type during motion
            statusCode = arm.Motion.SetTCS(TCSType.USER);
            if (statusCode == StatusCode.OK)
            {
                Console.WriteLine("设置TCS成功");
            }
            else
            {
                Console.WriteLine("设置TCS失败: " + statusCode.GetDescription());
                firstFailure ??= statusCode;
            }

            // 设置位置控制相关参数
             // Set position control related parameters
             statusCode = arm.Motion.SetPositionTrajectoryParams(10, 20, 10, 10);
             if (statusCode == StatusCode.OK)
             {
                 Console.WriteLine("设置位置控制参数成功");
             }
             else
             {
                 Console.WriteLine("设置位置控制参数失败: " + statusCode.GetDescription());
                 firstFailure ??= statusCode;
             }
            statusCode = firstFailure ?? statusCode;
        }
        catch (Exception ex)
        {
            // 异常处理
            // Exception handling
            Console.WriteLine("执行过程中发生异常/Exception occurred during execution: " + ex.Message);
            // Any exception is reported as OtherReason; settings already sent before it stay on
            // the controller.
            statusCode = StatusCode.OtherReason;
        }
        finally
        {
            // 断开机器人连接
            // Disconnect from robot
            StatusCode disconnectStatus = arm.Disconnect();
            // The disconnect result is only printed and does not change the returned status.
            Console.WriteLine(disconnectStatus != StatusCode.OK ? disconnectStatus.GetDescription() : "Successfully disconnected.");
        }

        return statusCode;
    }
}
