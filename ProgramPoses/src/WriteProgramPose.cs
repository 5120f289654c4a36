/*
 * Connects, builds a pose with ProgramPose.GenerateRandomPose for index 2, writes it to index 2 of
 * the "test_prog" program with arm.ProgramPoses.Write, and disconnects in a finally block. The
 * method returns the write status, OtherReason on an exception, or the disconnect status when only
 * disconnecting failed.
 */
using Lanvilia.IR;
using Lanvilia.IR.ProgramPoses;
using Lanvilia.IR.Types;

/// <summary>
/// 写入程序位姿点/WriteProgramPose
/// </summary>
public class WriteProgramPose
{
    /// <summary>
    /// 运行写入程序位姿点示例/Run WriteProgramPose example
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
            // The same index is passed to GenerateRandomPose and to Write, so changing this one
            // value moves both together.
            int index = 2;
            
            // 创建随机位姿点 / Generate random position
            ProgramPose/*随机生成的位姿点*/ pose = ProgramPose.GenerateRandomPose(index);

            // The write status goes straight into sc, so the finally block can tell whether a
            // disconnect failure should replace it.
            sc = arm.ProgramPoses.Write(project, index, pose);
            if (sc == StatusCode.OK) 
                Console.WriteLine("写入程序位姿点成功/Write Program Pose Success");
            else 
                Console.WriteLine($"写入程序位姿点失败/Write Program Pose Failed: {sc.GetDescription()}");
        }
        catch (Exception ex)
        {
            Console.WriteLine("执行过程中发生异常/Exception occurred during execution: " + ex.Message);
            // Any exception is reported as OtherReason instead of propagating to the menu loop or
            // RunAll.
            sc = StatusCode.OtherReason;
        }
        finally
        {
            // 断开连接 / Disconnect
            StatusCode disconnectStatus = arm.Disconnect();
            if (disconnectStatus != StatusCode.OK)
            {
                Console.WriteLine(disconnectStatus.GetDescription());
                // A disconnect failure becomes the result only when the write succeeded; otherwise
                // the write's failure code is returned.
                if (sc == StatusCode.OK) sc = disconnectStatus;
            }
        }

        return sc;
    }
}
