using System;
using System.Collections.Generic;
using Lanvilia.IR;
using Lanvilia.IR.Motion;
using Lanvilia.IR.Types;

/// <summary>
/// 获取DH参数
/// Get DH parameters
/// </summary>
public class GetDHParam
{
    /// <summary>
    /// 读取第1组DH参数并逐个打印/Reads the first group of DH parameters and prints each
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
            (List<DHparam> dhParams, statusCode) = arm.Motion.GetDHParam(1);
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("获取DH参数失败/Get DH parameters failed: " + statusCode.GetDescription());
                return statusCode;
            }
            Console.WriteLine("获取DH参数成功/Get DH parameters succeeded");

            foreach (DHparam dh in dhParams)
            {
                Console.WriteLine($"id={dh.id}, d={dh.d}, a={dh.a}, alpha={dh.alpha}, offset={dh.offset}");
            }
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
