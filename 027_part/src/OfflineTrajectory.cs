/*
 * Drives one offline trajectory run on a robot arm controller: connect, check the operating mode,
 * upload a local CSV, have the controller convert it to a trajectory file, poll until conversion
 * ends, then set and prepare that file, wait for the robot and servo to be idle, and start
 * execution. The first failing step returns its StatusCode. Once the connect has succeeded, the
 * finally block disconnects on every path. GetTestFilePath finds the CSV in a folder next to this
 * source file.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Threading;
using Lanvilia.IR;
using Lanvilia.IR.Types;

/// <summary>
/// 离线轨迹完整流程示例
/// 离线轨迹ExecuteOfflineTrajectory流程示范
/// </summary>
public class OfflineTrajectory
{
    /// <summary>
    /// 运行离线轨迹完整流程
    /// </summary>
    /// <param name="controllerIP">控制器IP地址</param>
    /// <param name="useLocalProxy">是否使用本地控制器代理</param>
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        // The arm is created and connected outside the try, so a failed connect returns at once
        // and never reaches the Disconnect in finally.
        var robotArm = new Arm(controllerIP, useLocalProxy);
        
        var statusCode = robotArm.ConnectSync();
        Console.WriteLine(statusCode != StatusCode.OK ? statusCode.GetDescription() : "连接成功/Successfully connected.");
        
        if (statusCode != StatusCode.OK)
            return statusCode;

        try
        {
            // 1. 机器人模式检查
            var (opMode, modeStatus) = robotArm.GetOpMode();
            // A failed mode query is only logged, and the run goes on. Only a successful read of a
            // mode other than AUTO stops the run here.
            if (modeStatus == StatusCode.OK)
            {
                Console.WriteLine($"当前机器人模式/Current robot mode: {opMode}");
                if (opMode != UserOpMode.AUTO)
                {
                    Console.WriteLine("离线轨迹执行必须在机器人自动模式下/Offline trajectory execution must be in automatic mode");
                    return StatusCode.OtherReason;
                }
            }
            else
            {
                Console.WriteLine("获取机器人模式失败/Failed to get robot mode: " + modeStatus.GetDescription());
            }

            // 2. 上传文件
            var filePath = GetTestFilePath("test.csv");
            
            // The upload takes the full local path built by GetTestFilePath. If that helper throws
            // because the source path is unknown, the catch below turns the exception into
            // OtherReason.
            var uploadStatus = robotArm.FileManager.Upload(filePath, FileType.TmpFile, true);
            if (uploadStatus != StatusCode.OK)
            {
                Console.WriteLine("上传文件失败/Upload file failed: " + uploadStatus.GetDescription());
                return uploadStatus;
            }

            Console.WriteLine("文件上传成功/File upload success");

            // 3. 获取CSV文件并转换
            var csvFileName = "test.csv";
            // Conversion is requested with the bare name test.csv, not the local path used for the
            // upload. The returned trajectory file name is used in every later step.
            var (trajFileName, transformStatus) = robotArm.Trajectory.TransformCsvToTrajectory(csvFileName);
            
            if (transformStatus != StatusCode.OK)
            {
                Console.WriteLine("CSV转换失败/CSV conversion failed: " + transformStatus.GetDescription());
                return transformStatus;
            }

            Console.WriteLine("CSV转换成功/CSV conversion success, trajectory file: " + trajFileName);

            // 4. 检查转换状态
            var startTime = DateTime.Now;
            TransformState state;
            
            // Polls every 2 seconds until the state is TRANSFORM_SUCCESS or TRANSFORM_FAILED,
            // passing only the file name part of trajFileName. The timeout is checked after each
            // sleep, so the 60 second limit allows about 30 polls; for example, the check at about
            // 62 seconds returns TimeOut.
            do
            {
                (state, var checkStatus) = robotArm.Trajectory.CheckTransformStatus(Path.GetFileName(trajFileName));
                if (checkStatus != StatusCode.OK)
                {
                    Console.WriteLine("检查转换状态失败/Check transform status failed: " + checkStatus.GetDescription());
                    return checkStatus;
                }

                Console.WriteLine($"转换状态/Transform state: {state}");
                Thread.Sleep(2000);
                
                if (DateTime.Now - startTime > TimeSpan.FromSeconds(60))
                {
                    Console.WriteLine("转换状态检查超时/Transform status check timeout");
                    // An unfinished conversion ends the run; nothing is set or executed.
                    return StatusCode.TimeOut;
                }
            } while (state != TransformState.TRANSFORM_SUCCESS && state != TransformState.TRANSFORM_FAILED);

            // Only Error is treated as failure here; a timed-out conversion has returned above.
            if (state == TransformState.TRANSFORM_FAILED)
            {
                Console.WriteLine("CSV转换失败/CSV conversion failed");
                return StatusCode.OtherReason;
            }

            // 检查最终转换状态
            var (finalState, finalStatus) = robotArm.Trajectory.CheckTransformStatus(Path.GetFileName(trajFileName));
            if (finalStatus != StatusCode.OK)
            {
                Console.WriteLine("最终状态检查失败/Final status check failed: " + finalStatus.GetDescription());
                return finalStatus;
            }

            Console.WriteLine($"最终转换状态/Final transform state: {finalState}");

            // 5. 设置轨迹文件
            statusCode = robotArm.Trajectory.SetOffLineTrajectoryFile(trajFileName);
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("设置轨迹文件失败/Set trajectory file failed: " + statusCode.GetDescription());
                return statusCode;
            }

            Console.WriteLine("设置轨迹文件成功/Set trajectory file success");

            // 6. 准备离线轨迹
            statusCode = robotArm.Trajectory.PrepareOfflineTrajectory();
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("准备离线轨迹失败/Prepare offline trajectory failed: " + statusCode.GetDescription());
                return statusCode;
            }

            Console.WriteLine("准备离线轨迹成功/Prepare offline trajectory success");

            // 7. 等待机器人和伺服器空闲
            startTime = DateTime.Now;
            // Waits until the robot reports ROBOT_IDLE and the servo reports SERVO_IDLE, polling
            // every 2 seconds. A failed state read returns at once. The 60 second timeout only
            // breaks the loop, so execution below is still attempted even if the arm never became
            // idle.
            while (true)
            {
                // 检查机器人状态
                var (robotState, robotStatus) = robotArm.GetRobotState();
                if (robotStatus != StatusCode.OK)
                {
                    Console.WriteLine("获取机器人状态失败/Get robot state failed: " + robotStatus.GetDescription());
                    return robotStatus;
                }

                // 检查伺服状态
                var (servoState, servoStatus) = robotArm.GetServoState();
                if (servoStatus != StatusCode.OK)
                {
                    Console.WriteLine("获取伺服状态失败/Get servo state failed: " + servoStatus.GetDescription());
                    return servoStatus;
                }

                Console.WriteLine($"机器人状态/Robot state: {robotState}, 伺服状态/Servo state: {servoState}");

                if (robotState == RobotState.ROBOT_IDLE && servoState == ServoState.SERVO_IDLE)
                {
                    Console.WriteLine("机器人和伺服器已空闲/Robot and servo are idle");
                    break;
                }

                Thread.Sleep(2000);
                
                if (DateTime.Now - startTime > TimeSpan.FromSeconds(60))
                {
                    Console.WriteLine("等待机器人和伺服器空闲超时/Waiting for robot and servo idle timeout");
                    break;
                }
            }

            // 8. 执行离线轨迹
            statusCode = robotArm.Trajectory.ExecuteOfflineTrajectory();
            // Run returns right after this call reports OK and does not wait for the motion to
            // finish.
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("执行离线轨迹失败/Execute offline trajectory failed: " + statusCode.GetDescription());
                return statusCode;
            }

            Console.WriteLine("执行离线轨迹成功/Execute offline trajectory success");
            Console.WriteLine("机器人开始执行轨迹程序/Robot started executing trajectory program");
        }
        catch (Exception ex)
        {
            Console.WriteLine("执行过程中发生异常/Exception occurred during execution/Exception occurred during execution: " + ex.Message);
            // Any exception in the steps, including one from GetTestFilePath, is printed and ends
            // as OtherReason.
            statusCode = StatusCode.OtherReason;
        }
        finally
        {
            // A return inside the try has already fixed its value before this block runs. The
            // assignment below therefore changes only the value returned at the end, so a
            // disconnect error is reported only when the try block finished with OK.
            var disconnectStatus = robotArm.Disconnect();
            if (disconnectStatus != StatusCode.OK)
            {
                Console.WriteLine(disconnectStatus.GetDescription());
                if (statusCode == StatusCode.OK) statusCode = disconnectStatus;
            }
        }

        return statusCode;
    }

    /// <summary>
    /// 获取测试文件路径
    /// </summary>
    /// <param name="fileName">文件名</param>
    /// <returns>完整文件路径</returns>
    private static string GetTestFilePath(string fileName)
    {
        // 获取当前文件的目录
        var currentFilePath = new StackTrace(true).GetFrame(0)?.GetFileName();
        // GetFrame(0) is this method's own frame, and its file name comes from debug symbols.
        // Without those symbols the name is null or empty, and the helper throws.
        if (string.IsNullOrEmpty(currentFilePath))
        {
            throw new InvalidOperationException("无法获取当前文件路径/Cannot get current file path");
        }
        
        var currentDir = Path.GetDirectoryName(currentFilePath);
        if (string.IsNullOrEmpty(currentDir))
        {
            throw new InvalidOperationException("无法获取当前目录路径/Cannot get current directory path");
        }
        
        // 构建指向项目内test_files文件夹的路径
        var testFilesDir = Path.Combine(currentDir, "test_files");
        // The result is <source directory>/test_files/<fileName>; for a source file in src, that
        // is src/test_files/test.csv.
        return Path.Combine(testFilesDir, fileName);
    }
}
