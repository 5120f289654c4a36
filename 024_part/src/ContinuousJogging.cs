/*
 * Connects to a robot controller, checks that the robot is in one of the two manual operation
 * modes, starts continuous jogging on axis 3, lets it run for three seconds and then stops it. The
 * single Run method owns its Arm client for the whole call. It returns early only when connecting
 * fails; after that, the finally block disconnects on every path, including the early return for a
 * wrong mode and any exception. The returned status is the first failure seen, and a disconnect
 * failure is reported only when nothing earlier failed.
 */
using Lanvilia.IR;
using Types = Lanvilia.IR.Types;

/// <summary>
/// 操作示例：连续示教运动
/// </summary>
public class ContinuousJogging
{
    /// <summary>
    /// 执行连续示教运动
    /// </summary>
    /// <returns>执行结果</returns>
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        // 创建一个机器人运动控制客户端
        Arm arm = new(controllerIP, useLocalProxy);

        // 连接控制器
        StatusCode statusCode = arm.ConnectSync();
        Console.WriteLine(statusCode != StatusCode.OK ? statusCode.GetDescription() : "连接成功/Successfully connected.");
        
        // A failed connection returns before the try block, so Disconnect is never called for a
        // client that did not connect.
        if (statusCode != StatusCode.OK)
        {
            return statusCode;
        }

        try
        {
            // 获取当前机器人的运行模式
            (Types.UserOpMode userOpMode, statusCode) = arm.GetOpMode();
            if (statusCode == StatusCode.OK)
            {
                Console.WriteLine($"当前机器人模式/Current robot mode: {userOpMode}");

                // 检查机器人操作模式
                if (userOpMode != Types.UserOpMode.LIMIT_MANUAL && userOpMode != Types.UserOpMode.UNLIMITED_MANUAL)
                {
                    Console.WriteLine("示教运动必须在机器人手动模式下/Jogging must be in manual mode");
                    // Returning from inside the try still runs the finally block, so the
                    // controller is disconnected before OtherReason reaches the caller.
                    return StatusCode.OtherReason;
                }
            }
            else
            {
                // statusCode keeps this failed GetOpMode value for now, but the Move result
                // overwrites it below, so a failed mode read alone does not fail the run.
                Console.WriteLine("获取机器人模式失败/Failed to get robot mode: " + statusCode.GetDescription());
                // 即使获取失败也继续执行，用户可能已经手动设置了适当模式
            }

            // 执行连续示教运动
            int axisNumber = 3;  // 轴3
            var moveMode = Types.MoveMode.Continuous;  // 连续模式
            double stepLength = 0;  // 步长（连续模式不需要）
            double stepAngle = 0;   // 步角度（连续模式不需要）

            Console.WriteLine("开始连续示教运动/Starting Continuous Jogging");
            Console.WriteLine($"轴序号/Axis Number: {axisNumber}");
            Console.WriteLine($"运动模式/Move Mode: {moveMode}");

            statusCode = arm.Jogging.Move(axisNumber, moveMode, stepLength, stepAngle);

            // 检查执行结果
            if (statusCode == StatusCode.OK)
            {
                Console.WriteLine("连续示教运动启动成功/Continuous Jogging Started Successfully");
                Console.WriteLine("运动3秒后自动停止/Moving for 3 seconds then auto stop");
                
                // 等待3秒后自动停止
                Thread.Sleep(3000);
                
                // 停止示教运动
                arm.Jogging.Stop();
                // The result of Stop is not captured, so statusCode still holds the Move result
                // here.
                Console.WriteLine("示教运动已停止/Jogging Movement Stopped");
            }
            else
            {
                Console.WriteLine("连续示教运动启动失败/Continuous Jogging Start Failed: " + statusCode.GetDescription());
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("执行过程中发生异常/Exception occurred during execution: " + ex.Message);
            // Any exception, whether from GetOpMode, Move or Stop, is reduced to OtherReason, and
            // its message goes only to the console.
            statusCode = StatusCode.OtherReason;
        }
        finally
        {
            // 不管前面的操作是否出现异常，都断开控制器通讯连接
            StatusCode disconnectStatus = arm.Disconnect();
            if (disconnectStatus != StatusCode.OK)
            {
                Console.WriteLine(disconnectStatus.GetDescription());
                // A disconnect failure replaces the result only when everything before it
                // succeeded. For example, a failed Move followed by a failed disconnect still
                // returns the Move code.
                if (statusCode == StatusCode.OK) statusCode = disconnectStatus;
            }
        }

        return statusCode;
    }
}
