/*
 * Connects to the controller, builds a pose with ProgramPose.GenerateRandomPose for index 3 and
 * adds it to the "test_prog" program through arm.ProgramPoses.Add, then disconnects. Each call
 * opens its own Arm connection. The finally block closes that connection whether the add succeeds,
 * fails or throws.
 */
using Lanvilia.IR;
using Lanvilia.IR.ProgramPoses;
using Lanvilia.IR.Types;

/// <summary>
/// 添加程序位姿点/AddProgramPose
/// </summary>
public class AddProgramPose
{
    /// <summary>
    /// 运行添加程序位姿点示例/Run AddProgramPose example
    /// </summary>
    /// <param name="controllerIP">控制器IP地址/Controller IP Address</param>
    /// <param name="useLocalProxy">localhost控制器代理还是机器人的内部代理/localhost controller proxy or Robot internal proxy</param>
    /// <returns>操作状态码/Status code of the operation</returns>
    public static StatusCode Run(string controllerIP, bool useLocalProxy=true)
    {
        Arm arm = new(controllerIP, useLocalProxy);
        StatusCode sc = arm.ConnectSync();
        Console.WriteLine(sc != StatusCode.OK ? sc.GetDescription() : "连接成功/Successfully connected.");
        // A failed connect returns here, before the try, so Disconnect is never called on this
        // path.
        if (sc != StatusCode.OK) return sc;

        try
        {
            string project = "test_prog";
            // Index 3 is also the index DeleteProgramPose removes, and RunAll calls Add
            // immediately before Delete.
            int index = 3;

            // 创建随机位姿点 / Generate random position
            ProgramPose pose = ProgramPose.GenerateRandomPose(index);

            sc = arm.ProgramPoses.Add(project, index, pose);
            if (sc == StatusCode.OK) 
                Console.WriteLine("添加程序位姿点成功/Add Program Pose Success");
            else 
                Console.WriteLine($"添加程序位姿点失败/Add Program Pose Failed: {sc.GetDescription()}");
        }
        catch (Exception ex)
        {
            Console.WriteLine("执行过程中发生异常/Exception occurred during execution: " + ex.Message);
            // Any exception becomes OtherReason, so the caller still gets a StatusCode and no
            // exception escapes.
            sc = StatusCode.OtherReason;
        }
        finally
        {
            // 断开连接 / Disconnect
            StatusCode disconnectStatus = arm.Disconnect();
            if (disconnectStatus != StatusCode.OK)
            {
                Console.WriteLine(disconnectStatus.GetDescription());
                // A disconnect failure replaces the result only when the add succeeded, so an
                // earlier failure code is the one returned.
                if (sc == StatusCode.OK) sc = disconnectStatus;
            }
        }

        return sc;
    }
}
