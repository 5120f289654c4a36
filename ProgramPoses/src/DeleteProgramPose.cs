/*
 * Connects, removes pose 3 from the "test_prog" program with arm.ProgramPoses.Delete, and
 * disconnects in a finally block. It returns the delete status, or OtherReason on an exception, or
 * the disconnect status when only the disconnect failed.
 */
using Lanvilia.IR;
using Lanvilia.IR.ProgramPoses;
using Lanvilia.IR.Types;

/// <summary>
/// 删除程序位姿点/DeleteProgramPose
/// </summary>
public class DeleteProgramPose
{
    /// <summary>
    /// 运行删除程序位姿点示例/Run DeleteProgramPose example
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
            // Index 3 matches the pose AddProgramPose inserts, and RunAll runs Add right before
            // this Delete.
            int index = 3;

            sc = arm.ProgramPoses.Delete(project, index);
            if (sc == StatusCode.OK) 
                Console.WriteLine("删除程序位姿点成功/Delete Program Pose Success");
            else 
                Console.WriteLine($"删除程序位姿点失败/Delete Program Pose Failed: {sc.GetDescription()}");
        }
        catch (Exception ex)
        {
            Console.WriteLine("执行过程中发生异常/Exception occurred during execution: " + ex.Message);
            // Exceptions are turned into OtherReason so the method always reports through its
            // StatusCode return value.
            sc = StatusCode.OtherReason;
        }
        finally
        {
            // 断开连接 / Disconnect
            StatusCode disconnectStatus = arm.Disconnect();
            if (disconnectStatus != StatusCode.OK)
            {
                Console.WriteLine(disconnectStatus.GetDescription());
                // The delete result takes precedence over a disconnect failure; the disconnect
                // code is returned only when the delete itself succeeded.
                if (sc == StatusCode.OK) sc = disconnectStatus;
            }
        }

        return sc;
    }
}
