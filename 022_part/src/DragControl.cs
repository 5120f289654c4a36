/*
 * Connects to the arm, reads the drag-teaching settings, changes two of them and writes them back,
 * then switches dragging on and straight off again before disconnecting. Each library call returns
 * a StatusCode, and the first one that is not OK is printed and returned at once, so later steps
 * are skipped. Disconnect sits in finally, so it runs after any return or exception inside try,
 * but not when the connection itself fails.
 */
using System;
using System.Collections.Generic;
using Lanvilia.IR;
using Lanvilia.IR.Motion;
using Lanvilia.IR.Types;

/// <summary>
/// 拖动示教控制
/// Hand-guiding control
/// </summary>
public class DragControl
{
    /// <summary>
    /// 读取并修改拖动设置，然后打开、关闭拖动/Reads and changes the drag settings, then switches dragging on and off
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
            (DragStatus dragStatus, statusCode) = arm.Motion.GetDragSet();
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("获取拖动设置失败/Get drag settings failed: " + statusCode.GetDescription());
                return statusCode;
            }
            Console.WriteLine($"连续拖动/Continuous drag: {dragStatus.IsContinuousDrag}");

            // 改为连续拖动，Z轴不可拖动/Switch to continuous drag with Z locked
            dragStatus.IsContinuousDrag = true;
            // The settings object read above is edited in place and sent back whole, so every
            // field other than these two keeps the value the controller reported.
            dragStatus.CartStatus.Z = false;
            statusCode = arm.Motion.SetDragSet(dragStatus);
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("设置拖动失败/Set drag settings failed: " + statusCode.GetDescription());
                return statusCode;
            }
            Console.WriteLine("设置拖动成功/Set drag settings succeeded");

            // EnableDrag(false) follows directly with nothing in between, so dragging is only on
            // for the time between the two calls.
            statusCode = arm.Motion.EnableDrag(true);
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("开启拖动失败/Enable drag failed: " + statusCode.GetDescription());
                return statusCode;
            }
            Console.WriteLine("开启拖动成功/Drag enabled");

            statusCode = arm.Motion.EnableDrag(false);
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("关闭拖动失败/Disable drag failed: " + statusCode.GetDescription());
                return statusCode;
            }
            Console.WriteLine("关闭拖动成功/Drag disabled");
        }
        catch (Exception ex)
        {
            Console.WriteLine("执行过程中发生异常/Exception occurred during execution: " + ex.Message);
            // Exceptions are reported as OtherReason; the Disconnect status in finally is only
            // printed and never replaces the returned code.
            statusCode = StatusCode.OtherReason;
        }
        finally
        {
            // 断开机器人连接/Disconnect from robot
            StatusCode disconnectStatus = arm.Disconnect();
            Console.WriteLine(disconnectStatus != StatusCode.OK ? disconnectStatus.GetDescription() : "Successfully disconnected.");
        }

        // Returns OK only when every step succeeded, otherwise the first failing code or
        // OtherReason.
        return statusCode;
    }
}
