/*
 * Connects, fetches every pose of the "test_prog" program with arm.ProgramPoses.ReadAllPoses,
 * prints the count and then each pose, and disconnects in a finally block. The method returns the
 * read's status, or OtherReason if an exception was thrown. When the read succeeded but
 * disconnecting failed, it returns the disconnect status instead.
 */
using Lanvilia.IR;
using Lanvilia.IR.ProgramPoses;
using Lanvilia.IR.Types;

/// <summary>
/// 读取所有程序位姿点/ReadAllProgramPoses
/// </summary>
public class ReadAllProgramPoses
{
    /// <summary>
    /// 运行读取所有程序位姿点示例/Run ReadAllProgramPoses example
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

            // 读取所有位姿点 / Read all poses
            (var poses, sc) = arm.ProgramPoses.ReadAllPoses(project);
            // The tuple deconstruction above wrote the read status straight into sc, so the
            // finally block and the return see it without a separate assignment. poses is read
            // only after an OK status.
            if (sc == StatusCode.OK)
            {
                Console.WriteLine("读取所有程序位姿点成功/Read All Program Poses Success");
                Console.WriteLine($"位姿点数量/Number of poses: {poses.Count}");
                for (int i = 0; i < poses.Count; i++)
                {
                    // Numbering is 1-based for display: the list element at position 0 prints as
                    // "Pose 1".
                    Console.WriteLine($"位姿点 {i + 1}/Pose {i + 1}: {poses[i]}");
                }
            }
            else
            {
                Console.WriteLine($"读取所有程序位姿点失败/Read All Program Poses Failed: {sc.GetDescription()}");
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("执行过程中发生异常/Exception occurred during execution: " + ex.Message);
            // Exceptions become OtherReason, so an empty or failed result and a thrown error are
            // told apart by the code returned.
            sc = StatusCode.OtherReason;
        }
        finally
        {
            // 断开连接 / Disconnect
            StatusCode disconnectStatus = arm.Disconnect();
            if (disconnectStatus != StatusCode.OK)
            {
                Console.WriteLine(disconnectStatus.GetDescription());
                // A disconnect error is returned only if the read succeeded; a read failure code
                // is kept as the result.
                if (sc == StatusCode.OK) sc = disconnectStatus;
            }
        }

        return sc;
    }
}
