/*
 * Connects to one controller and works with two Modbus register kinds at index 1. It writes 8 to
 * the MH holding register and 9 to the MI input register, then reads each back and prints the
 * value. Unlike the other register samples, it deletes nothing. Each step prints its own status,
 * and later steps still run after a failure. The final status is the last read's, replaced by
 * OtherReason on an exception, and by a failed disconnect only when all else returned OK.
 */
using System;
using Lanvilia.IR;
using Lanvilia.IR.Registers;

public class ModbusRegisterOperations
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        Arm controller = new Arm(controllerIP, useLocalProxy);

        StatusCode result = controller.ConnectSync();
        Console.WriteLine(result != StatusCode.OK ? result.GetDescription() : "连接成功/Successfully connected.");

        // Returning before the try means the finally block, and so Disconnect, is skipped when the
        // connection was never made.
        if (result != StatusCode.OK)
        {
            return result;
        }

        try
        {
            // 写入MH保持寄存器/Write to MH Holding Registers
            int regNum = 1;
            int regValue = 8;

            result = controller.Registers.Write_MH(regNum, regValue);
            if (result == StatusCode.OK)
            {
                Console.WriteLine("写入MH保持寄存器成功/Write MH Holding Register Success");
            }
            else
            {
                Console.WriteLine($"写入MH保持寄存器失败/Write MH Holding Register Failed: {result.GetDescription()}");
            }

            // 写入MI输入寄存器/Write to MI Input Registers
            result = controller.Registers.Write_MI(regNum, regValue + 1);
            if (result == StatusCode.OK)
            {
                Console.WriteLine("写入MI输入寄存器成功/Write MI Input Register Success");
            }
            else
            {
                Console.WriteLine($"写入MI输入寄存器失败/Write MI Input Register Failed: {result.GetDescription()}");
            }

            // 读取MH保持寄存器/Read from MH Holding Registers
            (int readMH, result) = controller.Registers.Read_MH(regNum);
            if (result == StatusCode.OK)
            {
                Console.WriteLine($"读取MH保持寄存器成功/Read MH Holding Register Success: 值/Value = {readMH}");
            }
            else
            {
                Console.WriteLine($"读取MH保持寄存器失败/Read MH Holding Register Failed: {result.GetDescription()}");
            }

            // 读取MI输入寄存器/Read from MI Input Registers
            (int readMI, result) = controller.Registers.Read_MI(regNum);
            if (result == StatusCode.OK)
            {
                Console.WriteLine($"读取MI输入寄存器成功/Read MI Input Register Success: 值/Value = {readMI}");
            }
            else
            {
                Console.WriteLine($"读取MI输入寄存器失败/Read MI Input Register Failed: {result.GetDescription()}");
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine($"执行过程中发生异常/Exception occurred during execution: {ex.Message}");
            result = StatusCode.OtherReason;
        }
        finally
        {
            StatusCode disconnectResult = controller.Disconnect();
            if (disconnectResult != StatusCode.OK)
            {
                Console.WriteLine(disconnectResult.GetDescription());
                // A failed disconnect is reported, but it becomes the return value only if every
                // earlier step returned OK.
                if (result == StatusCode.OK) result = disconnectResult;
            }
        }

        return result;
    }
}
