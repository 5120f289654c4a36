/*
 * Exercises a user coordinate frame on the controller from calculation to deletion. Four fixed
 * taught positions are turned into frame data and added under id 5; then the user frame list is
 * read, and the frame is fetched, renamed and deleted. The steps run in the same order as the
 * tool-frame test, reuse the same positions and id, and differ only in the coordinate type passed.
 * The code of the first failing step is returned, and after a successful connect the connection is
 * closed in finally whatever happens.
 */
using Lanvilia.IR;
using Lanvilia.IR.Types;
using Lanvilia.IR.CoordinateSystem;
using System;
using System.Collections.Generic;

public class UFCoordinateTest
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        // 机器人对象
        var robot = new Arm(controllerIP, useLocalProxy);
        // If connecting fails, the method returns at once. The try/finally is never entered, so no
        // disconnect follows.
        var code = robot.ConnectSync();
        Console.WriteLine(code != StatusCode.OK ? code.GetDescription() : "连接成功/Successfully connected.");
        if (code != StatusCode.OK) return code;
        try
        {
            // Z方向平面示教坐标
            var zPositions = new List<Position>
            {
                new Position(847.0999429718556, 166.7999999999656, 276.8195498896624, 90d, 0d, -70d),
                new Position(809.0227439212846, 166.79999999994843, 459.80354972094295, 90d, 0d, -45d),
                new Position(717.1223240422377, 166.79999999993265, 654.0891675073312, 90d, 0d, -30d),
                new Position(572.917828754028, 166.79999999992168, 825.1862002007621, 90d, 0d, -40d),
            };
            
            // 计算测试
            Console.WriteLine("开始UF坐标系测试/Starting UF Coordinate Test");
            
            var uf = new Coordinate();
            // 计算坐标系
            (var data, code) = robot.CoordinateSystem.Calculate(CoordinateType.UserCoordinate, zPositions);
            if (code == StatusCode.OK) 
            {
                Console.WriteLine("计算UF坐标系成功/Calculate UF Coordinate Success");
            }
            else 
            {
                Console.WriteLine("计算UF坐标系失败/Calculate UF Coordinate Failed: " + code.GetDescription());
                // Returning here skips both the first delete and Add, so no coordinate change is
                // sent when the calculation fails; finally still disconnects.
                return code;
            }
            
            // 添加坐标系
            uf.Id = 5;
            uf.Data = data;
            // 先删除现有的坐标系
            code = robot.CoordinateSystem.Delete(CoordinateType.UserCoordinate, uf.Id);
            Console.WriteLine("删除现有坐标系/Delete Existing Coordinate: " + code.GetDescription());
            code = robot.CoordinateSystem.Add(CoordinateType.UserCoordinate, uf);
            if (code == StatusCode.OK) 
            {
                Console.WriteLine("添加UF坐标系成功/Add UF Coordinate Success");
            }
            else 
            {
                Console.WriteLine("添加UF坐标系失败/Add UF Coordinate Failed: " + code.GetDescription());
                return code;
            }
            
            // 获取坐标系列表
            (var coordList, code) = robot.CoordinateSystem.GetCoordinateList(CoordinateType.UserCoordinate);
            if (code == StatusCode.OK) 
            {
                Console.WriteLine("获取UF坐标系列表成功/Get UF Coordinate List Success");
                Console.WriteLine($"坐标系列表数量/Coordinate List Count: {coordList.Count}");
            }
            else 
            {
                Console.WriteLine("获取UF坐标系列表失败/Get UF Coordinate List Failed: " + code.GetDescription());
                return code;
            }
            
            // 获取坐标系
            (var coord, code) = robot.CoordinateSystem.Get(CoordinateType.UserCoordinate, uf.Id);
            if (code == StatusCode.OK) 
            {
                Console.WriteLine("获取UF坐标系成功/Get UF Coordinate Success");
                Console.WriteLine("坐标系名称/Coordinate Name: " + coord.Name);
            }
            else 
            {
                Console.WriteLine("获取UF坐标系失败/Get UF Coordinate Failed: " + code.GetDescription());
                return code;
            }
            
            // 更新坐标系
            coord.Name = "test";
            code = robot.CoordinateSystem.Update(CoordinateType.UserCoordinate, coord);
            if (code == StatusCode.OK) 
            {
                Console.WriteLine("更新UF坐标系成功/Update UF Coordinate Success");
            }
            else 
            {
                Console.WriteLine("更新UF坐标系失败/Update UF Coordinate Failed: " + code.GetDescription());
                return code;
            }
            
            // 删除坐标系
            code = robot.CoordinateSystem.Delete(CoordinateType.UserCoordinate, uf.Id);
            if (code == StatusCode.OK) 
            {
                Console.WriteLine("删除UF坐标系成功/Delete UF Coordinate Success");
            }
            else 
            {
                Console.WriteLine("删除UF坐标系失败/Delete UF Coordinate Failed: " + code.GetDescription());
                return code;
            }
            
            Console.WriteLine("UF坐标系测试完成/UF Coordinate Test Completed");
        }
        catch (Exception e)
        {
            Console.WriteLine("执行过程中发生异常/Exception occurred during execution: " + e.Message);
            // An exception becomes OtherReason, which is not OK, so the finally block will not
            // replace it with a disconnect failure.
            code = StatusCode.OtherReason;
        }
        finally
        {
            var disconnectCode = robot.Disconnect();
            if (disconnectCode != StatusCode.OK) 
            {
                Console.WriteLine(disconnectCode.GetDescription());
                // Only a fully successful run can report a disconnect failure, because a failure
                // code from try has already been chosen as the return value.
                if (code == StatusCode.OK) code = disconnectCode;
            }  
        }
        return code;
    }
}
