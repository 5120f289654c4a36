using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Lanvilia.IR;
using Lanvilia.IR.Types;

/// <summary>
/// 演示轨迹程序文件的上传、下载、搜索和删除操作。
/// Demonstrates trajectory program file upload, download, search and delete operations.
/// </summary>
public class TrajectoryProgramOperations
{
    /// <summary>
    /// 执行轨迹程序文件操作序列。
    /// Execute the trajectory program file operation sequence.
    /// </summary>
    /// <param name="controllerIP">控制器IP地址 / Controller IP address</param>
    /// <param name="useLocalProxy">是否使用本地控制器代理 / Whether to use local controller proxy</param>
    /// <returns>执行状态码 / Execution status code</returns>
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        // A fresh Arm is built for every run, so each sequence opens and closes its own connection
        // and no state carries over between runs.
        Arm arm = new Arm(controllerIP, useLocalProxy);
        StatusCode statusCode = arm.ConnectSync();
        Console.WriteLine(statusCode != StatusCode.OK ? statusCode.GetDescription() : "连接成功/Successfully connected.");
        // On a failed connection the method returns before the try block, so the finally never
        // calls Disconnect on an arm that never connected.
        if (statusCode != StatusCode.OK)
        {
            return statusCode;
        }
        try
        {
            Console.WriteLine("开始轨迹程序文件操作测试/Starting Trajectory Program File Operations Test");

            // 准备测试文件路径 / Prepare test file paths
            // 获取源文件所在目录下的 test_files 路径，用于存放测试文件，文件名是 test_torque.trajectory，轨迹名称为 test_torque，下载到 test_files 下的 download 目录下
            string testFilePath = GetTestFilePath("test_torque.trajectory");
            // The upload uses test_torque.trajectory, but download, search and delete use the bare
            // name test_torque without the extension.
            string testFileName = "test_torque";
            string downloadDir = GetTestFilePath("download");

            // 1. 上传轨迹程序文件 / Upload trajectory program file
            statusCode = arm.FileManager.Upload(testFilePath, FileType.TrajectoryProgram, overWriting: true);
            if (statusCode == StatusCode.OK)
            {
                Console.WriteLine("轨迹程序文件上传成功/Trajectory Program File Upload Success: " + testFileName);
            }
            else
            {
                Console.WriteLine("轨迹程序文件上传失败/Trajectory Program File Upload Failed: " + statusCode.GetDescription());
                // Each step returns on its first failure; the finally still disconnects, so a
                // failed upload skips download, search and delete.
                return statusCode;
            }

            // 等待上传完成 / Wait for upload to complete
            Thread.Sleep(1000);

            // 2. 下载轨迹程序文件 / Download trajectory program file
            // 下载到 test_files 下的 download 目录下
            statusCode = arm.FileManager.Download(testFileName, FileType.TrajectoryProgram, downloadDir);
            if (statusCode == StatusCode.OK)
            {
                Console.WriteLine("轨迹程序文件下载成功/Trajectory Program File Download Success: " + testFileName);
            }
            else
            {
                Console.WriteLine("轨迹程序文件下载失败/Trajectory Program File Download Failed: " + statusCode.GetDescription());
                return statusCode;
            }

            // 3. 搜索轨迹程序文件 / Search trajectory program file
            (List<string> searchResult, statusCode) = arm.FileManager.Search(testFileName);
            if (statusCode == StatusCode.OK)
            {
                Console.WriteLine("轨迹程序文件搜索成功/Trajectory Program File Search Success");
                Console.WriteLine($"搜索结果数量/Search Results Count: {searchResult.Count}");
                foreach (string foundFile in searchResult)
                {
                    Console.WriteLine("  找到文件/Found File: " + foundFile);
                }
            }
            else
            {
                Console.WriteLine("轨迹程序文件搜索失败/Trajectory Program File Search Failed: " + statusCode.GetDescription());
                return statusCode;
            }

            // 等待搜索完成 / Wait for search to complete
            Thread.Sleep(1000);

            // 4. 删除轨迹程序文件 / Delete trajectory program file
            statusCode = arm.FileManager.Delete(testFileName, FileType.TrajectoryProgram);
            if (statusCode == StatusCode.OK)
            {
                Console.WriteLine("轨迹程序文件删除成功/Trajectory Program File Delete Success: " + testFileName);
            }
            else
            {
                Console.WriteLine("轨迹程序文件删除失败/Trajectory Program File Delete Failed: " + statusCode.GetDescription());
                return statusCode;
            }

            Console.WriteLine("轨迹程序文件操作测试完成/Trajectory Program File Operations Test Completed");
        }
        catch (Exception ex)
        {
            Console.WriteLine("执行过程中发生异常/Exception occurred during execution: " + ex.Message);
            // Any exception becomes OtherReason, and only its message reaches the console.
            statusCode = StatusCode.OtherReason;
        }
        finally
        {
            StatusCode disconnectResult = arm.Disconnect();
            if (disconnectResult != StatusCode.OK)
            {
                Console.WriteLine(disconnectResult.GetDescription());
                // A disconnect failure is reported only when every earlier step succeeded, so it
                // never hides the first error.
                if (statusCode == StatusCode.OK) statusCode = disconnectResult;
            }
        }
        return statusCode;
    }

    /// <summary>
    /// 获取测试文件的完整路径
    /// </summary>
    private static string GetTestFilePath(string fileName)
    {
        //获取C#脚本文件路径
        string filePath = new StackTrace(true).GetFrame(0)?.GetFileName();
        // The file name comes from debug symbols; without a pdb this throws instead of returning a
        // path.
        if (string.IsNullOrEmpty(filePath))
        {
            throw new InvalidOperationException("无法获取当前文件路径/Cannot get current file path");
        }
        //获取C#脚本文件路径所在目录
        string currentDir = Path.GetDirectoryName(filePath);
        if (string.IsNullOrEmpty(currentDir))
        {
            throw new InvalidOperationException("无法获取当前目录路径/Cannot get current directory path");
        }
        // 获取源文件所在目录下的 test_files 路径，用于存放测试文件
        string testFilesDir = Path.Combine(currentDir, "test_files");
        //测试文件路径
        // For "download" this yields <source dir>/test_files/download, based on the compile-time
        // source location.
        return Path.Combine(testFilesDir, fileName);
    }
}
