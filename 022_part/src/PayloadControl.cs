/*
 * Runs a payload record through its whole life on the controller: adds payload 5, reads it back,
 * changes its weight, makes it the current payload, checks the current number and the list size,
 * then deletes it. The steps must keep this order, since reading, updating, selecting and deleting
 * all refer to the Id the add created. Each call returns a StatusCode and the first non-OK one
 * ends the run, so DeletePayload is not reached after an earlier failure. Disconnect runs in
 * finally after any return or exception inside try.
 */
using System;
using System.Collections.Generic;
using Lanvilia.IR;
using Lanvilia.IR.Motion;
using Lanvilia.IR.Types;

/// <summary>
/// 负载控制
/// Payload control
/// </summary>
public class PayloadControl
{
    /// <summary>
    /// 添加、读取、更新、选用并删除一个负载/Adds, reads, updates, selects and deletes a payload
    /// </summary>
    /// <param name="controllerIP">控制器IP地址/Controller IP address</param>
    /// <param name="useLocalProxy">是否使用本地控制器代理，true-本地控制器代理，false-机器人内部代理/Whether to use local controller proxy, true-local controller proxy, false-robot internal proxy</param>
    /// <returns>操作状态码/Operation status code</returns>
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        // 获取机器人实例/Get robot instance
        Arm arm = new(controllerIP, useLocalProxy);

        // 连接机器人/Connect to robot
        StatusCode statusCode = arm.ConnectSync();
        Console.WriteLine(statusCode != StatusCode.OK ? statusCode.GetDescription() : "连接成功/Successfully connected.");
        if (statusCode != StatusCode.OK)
        {
            return statusCode;
        }

        try
        {
            // 负载：重量kg，质心mm，惯量kg·m²/Payload: weight in kg, mass centre in mm, inertia in kg·m²
            PayloadInfo payload = new() { Id = 5, Comment = "SDK", Weight = 1.5 };
            // Only Z of the mass centre is assigned, 40 mm; X and Y are left as the new
            // PayloadInfo supplies them.
            payload.MassCenter.Z = 40;
            statusCode = arm.Motion.Payload.AddPayload(payload);
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("添加负载失败/Add payload failed: " + statusCode.GetDescription());
                return statusCode;
            }
            Console.WriteLine("添加负载成功/Add payload succeeded");

            (PayloadInfo read, statusCode) = arm.Motion.Payload.GetPayloadById(payload.Id);
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("读取负载失败/Get payload failed: " + statusCode.GetDescription());
                return statusCode;
            }
            // read is a separate object from payload, so this line shows the values as the
            // controller returned them rather than the local ones.
            Console.WriteLine($"负载/Payload {read.Id}: {read.Comment}, {read.Weight} kg, Z={read.MassCenter.Z} mm");

            // The same local object is reused, so Id stays 5 and the update sends Comment and
            // MassCenter unchanged with the weight raised from 1.5 to 2.0 kg.
            payload.Weight = 2.0;
            statusCode = arm.Motion.Payload.UpdatePayload(payload);
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("更新负载失败/Update payload failed: " + statusCode.GetDescription());
                return statusCode;
            }
            Console.WriteLine("更新负载成功/Update payload succeeded");

            statusCode = arm.Motion.Payload.SetCurrentPayload(payload.Id);
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("选用负载失败/Set current payload failed: " + statusCode.GetDescription());
                return statusCode;
            }
            Console.WriteLine("选用负载成功/Set current payload succeeded");

            (int current, statusCode) = arm.Motion.Payload.GetCurrentPayload();
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("获取当前负载失败/Get current payload failed: " + statusCode.GetDescription());
                return statusCode;
            }
            // GetCurrentPayload gives only a payload number, not its data, so it can be checked
            // against the Id 5 chosen above.
            Console.WriteLine($"当前负载/Current payload: {current}");

            (Dictionary<int, string> payloads, statusCode) = arm.Motion.Payload.GetAllPayloadInfo();
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("获取负载列表失败/Get payload list failed: " + statusCode.GetDescription());
                return statusCode;
            }
            // Only the entry count is printed; the dictionary is keyed by payload number with a
            // string per entry, and this read happens before payload 5 is deleted.
            Console.WriteLine($"负载数量/Payload count: {payloads.Count}");

            // Delete comes last so that every earlier step can still find payload 5.
            statusCode = arm.Motion.Payload.DeletePayload(payload.Id);
            if (statusCode != StatusCode.OK)
            {
                Console.WriteLine("删除负载失败/Delete payload failed: " + statusCode.GetDescription());
                return statusCode;
            }
            Console.WriteLine("删除负载成功/Delete payload succeeded");
        }
        catch (Exception ex)
        {
            Console.WriteLine("执行过程中发生异常/Exception occurred during execution: " + ex.Message);
            statusCode = StatusCode.OtherReason;
        }
        finally
        {
            // 断开机器人连接/Disconnect from robot
            StatusCode disconnectStatus = arm.Disconnect();
            Console.WriteLine(disconnectStatus != StatusCode.OK ? disconnectStatus.GetDescription() : "Successfully disconnected.");
        }

        return statusCode;
    }
}
