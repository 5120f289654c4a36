using System;
using System.Collections.Generic;
using Lanvilia.IR;
using Lanvilia.IR.Types;

/// <summary>
/// 设置DH参数运动控制函数实现类
/// Set DH parameters motion control function implementation class
/// 
/// 该类演示了如何设置机器人的DH参数，包括获取和设置第一组DH参数
/// This class demonstrates how to set robot DH parameters, including getting and setting the first group of DH parameters
/// </summary>
public class SetDHParam
{
    /// <summary>
    /// 设置DH参数函数
    /// 功能：获取机器人当前DH参数，然后设置相同的参数（演示用途）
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

        // A failed connection prints its description and returns at once, so the try and finally
        // below never run and Disconnect is not called on an arm that never connected.
        Console.WriteLine(statusCode != StatusCode.OK ? statusCode.GetDescription() : "连接成功/Successfully connected.");

        if (statusCode != StatusCode.OK)
        {
            return statusCode;
        }

        try
        {
            // 获取DH参数 - 获取第1组DH参数
            // Get DH parameters - Get the first group of DH parameters
            (List<DHparam> dhParams, statusCode) = arm.Motion.GetDHParam(1);
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("获取DH参数失败: " + statusCode.GetDescription());
                // Returning from inside try still runs the finally block, so the connection is
                // closed on this path too.
                return statusCode;
            }
            
            Console.WriteLine("获取DH参数成功，准备设置相同的参数...");
            
            // 设置DH参数 - 将获取到的相同DH参数设置回机器人
            // Set DH parameters - Set the same DH parameters back to the robot
            statusCode = arm.Motion.SetDHParam(dhParams);
            
            if (statusCode == StatusCode.OK)
            {
                Console.WriteLine("设置DH参数成功");
            }
            else
            {
                Console.WriteLine("设置DH参数失败: " + statusCode.GetDescription());
            }
        }
        catch (Exception ex)
        {
            // 异常处理
            // Exception handling
            Console.WriteLine("执行过程中发生异常/Exception occurred during execution: " + ex.Message);
            // Any exception is reported as OtherReason, so callers cannot tell it apart from a
            // controller that returned that code.
            statusCode = StatusCode.OtherReason;
        }
        finally
        {
            // 断开机器人连接
            // Disconnect from robot
            StatusCode disconnectStatus = arm.Disconnect();
            // The disconnect result is only printed; it never replaces the status this method
            // returns.
            Console.WriteLine(disconnectStatus != StatusCode.OK ? disconnectStatus.GetDescription() : "Successfully disconnected.");
        }

        return statusCode;
    }
}
