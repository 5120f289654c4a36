/*
 * Connects, reads pose 1 of the "test_prog" program with arm.ProgramPoses.Read, prints it on
 * success, and disconnects in a finally block on every path after a successful connect.
 */
using Lanvilia.IR;
using Lanvilia.IR.ProgramPoses;
using Lanvilia.IR.Types;

/// <summary>
/// 读取程序位姿点/ReadProgramPose
/// </summary>
public class ReadProgramPose
{
    /// <summary>
    /// 运行读取程序位姿点示例/Run ReadProgramPose example
    /// </summary>
    /// <param name="controllerIP">控制器IP地址/Controller IP Address</param>
    /// <param name="useLocalProxy">localhost控制器代理还是机器人的内部代理/localhost controller proxy or Robot internal proxy</param>
    /// <returns>操作状态码/Status code of the operation</returns>
    public static StatusCode Run(string controllerIP, bool useLocalProxy=true)
    {
        Arm arm = new(controllerIP, useLocalProxy);
        StatusCode sc = arm.ConnectSync();
        Console.WriteLine(sc != StatusCode.OK ? sc.GetDescription() : "连接成功/Successfully connected.");
        if (sc != StatusCode.OK) return sc;

        try
        {
            string project = "test_prog";
            // ConvertProgramPose reads index 1 as well, so both examples need a pose at this index
            // in the uploaded program.
            int index = 1;

            (var pose, sc) = arm.ProgramPoses.Read(project, index);
            // The deconstruction above put the read status into sc, which is what the finally
            // block checks and the method returns.
            if (sc == StatusCode.OK)
            {
                Console.WriteLine("读取程序位姿点成功/Read Program Pose Success");
                Console.WriteLine($"位姿信息/Pose Info: {pose}");
            }
            else
            {
                Console.WriteLine($"读取程序位姿点失败/Read Program Pose Failed: {sc.GetDescription()}");
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("执行过程中发生异常/Exception occurred during execution: " + ex.Message);
            // Exceptions are mapped to OtherReason so callers such as RunAll can count this run as
            // a failure.
            sc = StatusCode.OtherReason;
        }
        finally
        {
            // 断开连接 / Disconnect
            StatusCode disconnectStatus = arm.Disconnect();
            if (disconnectStatus != StatusCode.OK)
            {
                Console.WriteLine(disconnectStatus.GetDescription());
                // The read's failure code is preferred; the disconnect status is returned only
                // when the read itself was OK.
                if (sc == StatusCode.OK) sc = disconnectStatus;
            }
        }

        return sc;
    }
}
