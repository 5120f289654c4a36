/*
 * Connects to a robot controller, checks that the robot is in a manual operation mode, and starts
 * a multi-axis jog on axes 1, 2 and 3 with one MultiMove call. It lets the jog run for three
 * seconds, then stops it. The connect, mode check, disconnect and status handling follow the same
 * pattern as the single-axis examples: an early return only when connecting fails, then a finally
 * block that disconnects on every later path. A disconnect failure becomes the result only if
 * nothing earlier failed.
 */
using Lanvilia.IR;
using Types = Lanvilia.IR.Types;

/// <summary>
/// Holds no state and offers only the static Run entry point, so each call builds and tears down
/// its own connection.
/// </summary>
public class MultiJogging
{
    /// <summary>
    /// 执行多轴示教运动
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
                    // The finally block still runs after this return, so the connection is closed
                    // before OtherReason is returned.
                    return StatusCode.OtherReason;
                }
            }
            else
            {
                // The failed GetOpMode status is overwritten by the MultiMove result below and
                // does not decide the outcome on its own.
                Console.WriteLine("获取机器人模式失败/Failed to get robot mode: " + statusCode.GetDescription());
                // 即使获取失败也继续执行，用户可能已经手动设置了适当模式
            }


            // 多轴运动部分
            Console.WriteLine("开始多轴示教运动/Starting Multi-axis Jogging");
            
            // MultiMove部分
            Console.WriteLine("演示多轴运动/Demo multi-axis step movements");
            Console.WriteLine("\n=== 多轴运动/Multi-axis Step Movement ===");
            
            int[] axisList = [1, 2, 3]; // 轴1, 轴2, 轴3
            // MultiMove receives only the axis numbers; no mode, step length or step angle is
            // passed to it.
            statusCode = arm.Jogging.MultiMove(axisList);
            
            // 检查执行结果
            if (statusCode == StatusCode.OK)
            {
                // These success and failure messages reuse the continuous-jogging wording.
                Console.WriteLine("连续示教运动启动成功/Continuous Jogging Started Successfully");
                Console.WriteLine("运动3秒后自动停止/Moving for 3 seconds then auto stop");
                
                // 等待3秒后自动停止
                Thread.Sleep(3000);
                
                // 停止示教运动
                arm.Jogging.Stop();
                Console.WriteLine("示教运动已停止/Jogging Movement Stopped");
            }
            else
            {
                Console.WriteLine("连续示教运动启动失败/Continuous Jogging Start Failed: " + statusCode.GetDescription());
            }
            

            // This line is printed whether or not MultiMove succeeded; only the returned
            // statusCode tells the two cases apart.
            Console.WriteLine("\n多轴示教运动完成/Multi-axis Jogging Completed");
        }
        catch (Exception ex)
        {
            Console.WriteLine("执行过程中发生异常/Exception occurred during execution: " + ex.Message);
            // Any exception from GetOpMode, MultiMove or Stop is reduced to OtherReason.
            statusCode = StatusCode.OtherReason;
        }
        finally
        {
            // 不管前面的操作是否出现异常，都断开控制器通讯连接
            StatusCode disconnectStatus = arm.Disconnect();
            if (disconnectStatus != StatusCode.OK)
            {
                Console.WriteLine(disconnectStatus.GetDescription());
                // A failed MultiMove plus a failed disconnect still returns the MultiMove code;
                // the disconnect code is returned only when everything before it succeeded.
                if (statusCode == StatusCode.OK) statusCode = disconnectStatus;
            }
        }

        return statusCode;
    }
}
