using System;
using System.Collections.Generic;
using Lanvilia.IR;
using Lanvilia.IR.Motion;
using Lanvilia.IR.Types;

/// <summary>
/// 获取机器人运动参数
/// Get robot motion parameters
/// </summary>
public class GetMotionParameters
{
    /// <summary>
    /// 读取全局速度、加速度倍率，当前工具、用户坐标系编号和运动坐标系类型/Reads the global velocity and acceleration ratios, the current tool and user frame numbers and the motion coordinate type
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
            // 获取OVC、OAC - 全局速度、加速度倍率/Get OVC, OAC - global velocity and acceleration ratios
            (double ovc, statusCode) = arm.Motion.GetOVC();
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("获取OVC失败/Get OVC failed: " + statusCode.GetDescription());
                return statusCode;
            }
            Console.WriteLine($"OVC: {ovc}");

            (double oac, statusCode) = arm.Motion.GetOAC();
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("获取OAC失败/Get OAC failed: " + statusCode.GetDescription());
                return statusCode;
            }
            Console.WriteLine($"OAC: {oac}");


            // 获取TF、UF - 工具、用户坐标系编号/Get TF, UF - tool and user frame numbers
            (int tf, statusCode) = arm.Motion.GetTF();
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("获取TF失败/Get TF failed: " + statusCode.GetDescription());
                return statusCode;
            }
            Console.WriteLine($"TF: {tf}");

            (int uf, statusCode) = arm.Motion.GetUF();
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("获取UF失败/Get UF failed: " + statusCode.GetDescription());
                return statusCode;
            }
            Console.WriteLine($"UF: {uf}");


            // 获取TCS - 运动时坐标系类型/Get TCS - coordinate type during motion
            (TCSType tcs, statusCode) = arm.Motion.GetTCS();
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("获取TCS失败/Get TCS failed: " + statusCode.GetDescription());
                return statusCode;
            }
            Console.WriteLine($"TCS: {tcs}");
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
