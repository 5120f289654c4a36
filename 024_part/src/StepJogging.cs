/*
 * Connects to a robot controller, checks that the robot is in a manual operation mode, and moves
 * axis 1 one step in Stepping mode with step length and step angle of 5.0. After a one-second
 * pause it moves one step back by passing the negated axis number. The reverse step runs even when
 * the forward step failed. The returned status prefers a forward failure, then a reverse failure,
 * then a disconnect failure, and disconnecting happens in the finally block on every path after a
 * successful connect.
 */
using Lanvilia.IR;
using Types = Lanvilia.IR.Types;

/// <summary>
/// 操作示例：单步示教运动
/// </summary>
public class StepJogging
{
    /// <summary>
    /// 执行单步示教运动
    /// </summary>
    /// <returns>执行结果</returns>
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        // 创建一个机器人运动控制客户端
        Arm arm = new(controllerIP, useLocalProxy);

        // 连接控制器
        StatusCode statusCode = arm.ConnectSync();
        Console.WriteLine(statusCode != StatusCode.OK ? statusCode.GetDescription() : "连接成功/Successfully connected.");
        
        if (statusCode != StatusCode.OK)
        {
            // A failed connection returns before the try block, so Disconnect is never called for
            // a client that did not connect.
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
                    // The finally block still disconnects before this status is returned.
                    return StatusCode.OtherReason;
                }
            }
            else
            {
                // This failed mode-read status is overwritten by the forward Move result and does
                // not decide the outcome on its own.
                Console.WriteLine("获取机器人模式失败/Failed to get robot mode: " + statusCode.GetDescription());
                // 即使获取失败也继续执行，用户可能已经手动设置了适当模式
            }

            // 执行单步示教运动
            int axisNumber = 1;  // 轴1
            var moveMode = Types.MoveMode.Stepping;  // 按轴增量模式
            double stepLength = 5.0;  // 步长5单位
            double stepAngle = 5.0;   // 步角度5度

            Console.WriteLine("开始单步示教运动/Starting Step Jogging");
            Console.WriteLine($"轴序号/Axis Number: {axisNumber}");
            Console.WriteLine($"运动模式/Move Mode: {moveMode}");
            Console.WriteLine($"步长/Step Length: {stepLength}");

            // 执行单步移动
            statusCode = arm.Jogging.Move(axisNumber, moveMode, stepLength, stepAngle);
            
            // 检查执行结果
            if (statusCode == StatusCode.OK)
            {
                Console.WriteLine("单步示教运动执行成功/Step Jogging Executed Successfully");
                // This message treats a positive axis number as the positive direction, the same
                // sign convention the reverse step below relies on.
                Console.WriteLine($"轴{axisNumber}向正方向移动{stepLength}单位/Axis {axisNumber} moved {stepLength} units in positive direction");
            }
            else
            {
                Console.WriteLine("单步示教运动执行失败/Step Jogging Execution Failed: " + statusCode.GetDescription());
            }

            // 等待一段时间
            Thread.Sleep(1000);

            // 反向单步移动
            // A failed forward step stays the result, whatever the reverse step returns.
            StatusCode forwardStatusCode = statusCode;
            // The sign of the axis number selects the direction: axis 1 becomes -1, and Math.Abs
            // turns it back into 1 for the messages.
            int reverseAxisNumber = -axisNumber;  // 轴-1
            // Reuses the forward mode, step length and step angle, so only the sign of the axis
            // differs from the forward call.
            statusCode = arm.Jogging.Move(reverseAxisNumber, moveMode, stepLength, stepAngle);
            
            // 检查执行结果
            if (statusCode == StatusCode.OK)
            {
                Console.WriteLine("反向单步示教运动执行成功/Reverse Step Jogging Executed Successfully");
                Console.WriteLine($"轴{Math.Abs(reverseAxisNumber)}向负方向移动{stepLength}单位/Axis {Math.Abs(reverseAxisNumber)} moved {stepLength} units in negative direction");
            }
            else
            {
                Console.WriteLine("反向单步示教运动执行失败/Reverse Step Jogging Execution Failed: " + statusCode.GetDescription());
            }
            // Traced outcomes: forward OK and reverse OK returns OK; forward OK and reverse
            // failing returns the reverse code; a failed forward step returns its own code
            // whatever the reverse step gave.
            if (forwardStatusCode != StatusCode.OK) statusCode = forwardStatusCode;
        }
        catch (Exception ex)
        {
            Console.WriteLine("执行过程中发生异常/Exception occurred during execution: " + ex.Message);
            // Any exception from either Move call or GetOpMode is reduced to OtherReason, and the
            // message goes only to the console.
            statusCode = StatusCode.OtherReason;
        }
        finally
        {
            // 不管前面的操作是否出现异常，都断开控制器通讯连接
            StatusCode disconnectStatus = arm.Disconnect();
            if (disconnectStatus != StatusCode.OK)
            {
                Console.WriteLine(disconnectStatus.GetDescription());
                // The disconnect code is returned only when both steps, or the earlier checks,
                // left statusCode at OK.
                if (statusCode == StatusCode.OK) statusCode = disconnectStatus;
            }
        }

        return statusCode;
    }
}
