/*
 * Connects to a controller, builds a named BAS script through a chain of builder calls, sends it
 * for execution and disconnects before returning. Each builder call returns a status that is
 * checked at once, and the first failure ends the method with that status. The finally block still
 * runs on those early returns, so the connection is closed on every path after a successful
 * connect. An exception becomes StatusCode.OtherReason, and a failed disconnect replaces the
 * result only when everything before it succeeded.
 */
using Lanvilia.IR;
using Lanvilia.IR.Types;
using Lanvilia.IR.BasScript;

/// <summary>
/// 执行Bas脚本程序/Execute BasScript Program
/// 创建包含条件判断、运动控制和赋值操作的BAS脚本并执行/Create BAS script containing conditional statements, motion control and assignment operations and execute it
/// </summary>
public class ExecuteBasScript
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        var arm = new Arm(controllerIP, useLocalProxy);

        var status = arm.ConnectSync();
        Console.WriteLine(status != StatusCode.OK ? status.GetDescription() : "连接成功/Successfully connected.");
        // When connecting fails, the connect status is returned as it is and Disconnect is never
        // called, because the try block is not entered.
        if (status != StatusCode.OK)
        {
            return status;
        }
        try
        {
            Console.WriteLine("开始执行Bas脚本程序/Starting Execute BasScript");

            // 创建BAS脚本
            var script = new BasScript("test_bas");

            // 添加条件判断
            status = script.Logical.IF(RegisterType.R, 1, OtherType.VALUE, 0, BooleanOperator.EQ);
            if (status != StatusCode.OK)
            {
                Console.WriteLine("添加条件判断失败/Add Conditional Statement Failed: " + status.GetDescription());
                return status;
            }

            // The acceleration goes on a separate parameter object handed to MoveJoint as its last
            // argument, while speed and smoothing are passed positionally.
            var motionPara = new BasScript.ExtraParam();
            motionPara.Acceleration(80);

            status = script.Motion.MoveJoint(MovePoseType.PR, 1,
                                          SpeedType.VALUE, 30, SmoothType.SD, 10, motionPara);
            if (status != StatusCode.OK)
            {
                Console.WriteLine("添加运动控制失败/Add Motion Control Failed: " + status.GetDescription());
                return status;
            }

            // 添加赋值操作
            status = script.AssignValue(AssignType.R, 1, 99);
            if (status != StatusCode.OK)
            {
                Console.WriteLine("添加赋值操作失败/Add Assignment Operation Failed: " + status.GetDescription());
                return status;
            }

            // END_IF closes the block opened by IF, so the motion and the assignment added between
            // the two calls form the body of the condition.
            status = script.Logical.END_IF();
            if (status != StatusCode.OK)
            {
                Console.WriteLine("结束条件判断失败/End Conditional Statement Failed: " + status.GetDescription());
                return status;
            }

            // 执行脚本
            Thread.Sleep(1000);

            // A failure here is printed but does not return early; the status falls through to the
            // finally block and becomes the method's result.
            status = arm.Execution.ExecuteBasScript(script);
            if (status == StatusCode.OK)
            {
                Console.WriteLine("BAS脚本执行成功/Execute BasScript Success");
                Console.WriteLine("脚本包含条件判断、运动控制和赋值操作/Script includes conditional statements, motion control and assignment operations");
            }
            else
            {
                Console.WriteLine("BAS脚本执行失败/Execute BasScript Failed: " + status.GetDescription());
            }

            Console.WriteLine("执行Bas脚本测试完成/Execute BasScript Test Completed");
        }
        catch (Exception ex)
        {
            Console.WriteLine($"执行过程中发生异常/Exception occurred during execution: {ex.Message}");
            status = StatusCode.OtherReason;
        }
        finally
        {
            var disconnectStatus = arm.Disconnect();

            // A disconnect error is always printed, but it overwrites the result only while status
            // is still OK, so an earlier failure code is not masked.
            if (disconnectStatus != StatusCode.OK)
            {
                Console.WriteLine(disconnectStatus.GetDescription());
                if (status == StatusCode.OK)
                    status = disconnectStatus;
            }
        }
        return status;
    }
}
