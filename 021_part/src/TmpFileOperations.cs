using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Lanvilia.IR;
using Lanvilia.IR.Types;

/// <summary>
/// 演示临时文件的上传、下载、搜索和删除操作。
/// Demonstrates temporary file upload, download, search and delete operations.
/// </summary>
public class TmpFileOperations
{
    /// <summary>
    /// 执行临时文件操作序列。
    /// Execute the temporary file operation sequence.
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
            Console.WriteLine("开始临时文件操作测试/Starting Temporary File Operations Test");

            // 准备测试文件路径 / Prepare test file paths
            // 获取源文件所在目录下的 test_files 路径，用于存放测试文件，文件名是 test.csv，下载到 test_files 下的 download 目录下
            string testFilePath = GetTestFilePath("test.csv");
            // Unlike the program kinds, a temporary file keeps its extension, so download and
            // delete address it as test.csv.
            string testFileName = "test.csv";
            string downloadDir = GetTestFilePath("download");

            // 1. 上传临时文件 / Upload temporary file
            statusCode = arm.FileManager.Upload(testFilePath, FileType.TmpFile, overWriting: true);
            if (statusCode == StatusCode.OK)
            {
                Console.WriteLine("临时文件上传成功/Temporary File Upload Success: " + testFileName);
            }
            else
            {
                Console.WriteLine("临时文件上传失败/Temporary File Upload Failed: " + statusCode.GetDescription());
                // Each step returns on its first failure; the finally still disconnects, so the
                // later steps do not run.
                return statusCode;
            }

            // 等待上传完成 / Wait for upload to complete
            Thread.Sleep(1000);

            // 2. 下载临时文件 / Download temporary file
            // 下载到 test_files 下的 download 目录下
            statusCode = arm.FileManager.Download(testFileName, FileType.TmpFile, downloadDir);
            if (statusCode == StatusCode.OK)
            {
                Console.WriteLine("临时文件下载成功/Temporary File Download Success: " + testFileName);
            }
            else
            {
                Console.WriteLine("临时文件下载失败/Temporary File Download Failed: " + statusCode.GetDescription());
                return statusCode;
            }

            // 3. 搜索临时文件 / Search temporary file
            (List<string> searchResult, statusCode) = arm.FileManager.Search("test");
            if (statusCode == StatusCode.OK)
            {
                Console.WriteLine("临时文件搜索成功/Temporary File Search Success");
                Console.WriteLine($"搜索结果数量/Search Results Count: {searchResult.Count}");
                foreach (string foundFile in searchResult)
                {
                    Console.WriteLine("  找到文件/Found File: " + foundFile);
                }
            }
            else
            {
                Console.WriteLine("临时文件搜索失败/Temporary File Search Failed: " + statusCode.GetDescription());
                return statusCode;
            }

            // 等待搜索完成 / Wait for search to complete
            Thread.Sleep(1000);

            // 4. 删除临时文件 / Delete temporary file
            statusCode = arm.FileManager.Delete(testFileName, FileType.TmpFile);
            if (statusCode == StatusCode.OK)
            {
                Console.WriteLine("临时文件删除成功/Temporary File Delete Success: " + testFileName);
            }
            else
            {
                Console.WriteLine("临时文件删除失败/Temporary File Delete Failed: " + statusCode.GetDescription());
                return statusCode;
            }

            Console.WriteLine("临时文件操作测试完成/Temporary File Operations Test Completed");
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
