/*
 * Reads pose 1 of the "test_prog" program, asks the controller to convert it to PoseType.Cart with
 * arm.ProgramPoses.ConvertPose, and prints both the original and the converted pose. The read must
 * succeed first, because its pose is the input to the conversion. If the read fails, the method
 * returns the read's status and does not convert. As in the other example runners, one Arm
 * connection is opened per call, and the finally block closes it on every path after a successful
 * connect.
 */
using Lanvilia.IR;
using Lanvilia.IR.ProgramPoses;
using Lanvilia.IR.Types;

/// <summary>
/// 转换程序位姿点/ConvertProgramPose
/// </summary>
public class ConvertProgramPose
{
    /// <summary>
    /// 运行转换程序位姿点示例/Run ConvertProgramPose example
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
            int index = 1;
            
            // 读取位姿点 / Read pose first
            var (pose, readResult) = arm.ProgramPoses.Read(project, index);
            if (readResult != StatusCode.OK)
            {
                Console.WriteLine($"读取位姿点失败/Read Pose Failed: {readResult.GetDescription()}");
                // Returning from inside the try still runs the finally block, but the return value
                // is already fixed here. A disconnect failure on this path is only printed, and
                // readResult is what the caller gets.
                return readResult;
            }

            // 转换位姿点坐标系 / Convert pose type
            var (convertedPose, convertResult) = arm.ProgramPoses.ConvertPose(pose, PoseType.Cart);
            if (convertResult == StatusCode.OK) 
            {
                Console.WriteLine("转换程序位姿点成功/Convert Program Pose Success");
                Console.WriteLine($"原始位姿/Original Pose: {pose}");
                Console.WriteLine($"转换后位姿/Converted Pose: {convertedPose}");
            }
            else 
                Console.WriteLine($"转换程序位姿点失败/Convert Program Pose Failed: {convertResult.GetDescription()}");
            // Unlike the read step, a conversion failure does not return early. Its code is copied
            // into sc so the finally block can decide whether a disconnect error should replace
            // it.
            sc = convertResult;
        }
        catch (Exception ex)
        {
            Console.WriteLine("执行过程中发生异常/Exception occurred during execution: " + ex.Message);
            sc = StatusCode.OtherReason;
        }
        finally
        {
            // 断开连接 / Disconnect
            StatusCode disconnectStatus = arm.Disconnect();
            if (disconnectStatus != StatusCode.OK)
            {
                Console.WriteLine(disconnectStatus.GetDescription());
                if (sc == StatusCode.OK) sc = disconnectStatus;
            }
        }

        return sc;
    }
}
