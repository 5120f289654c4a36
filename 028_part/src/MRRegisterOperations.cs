/*
 * Connects to one controller, writes the integer 9 into MR register 1, reads it back, deletes it,
 * and disconnects before returning a single status. Each step prints its own outcome, and a failed
 * step does not skip the steps after it. The returned status is the connect error if connecting
 * fails. Otherwise it is the status of the last register call. OtherReason replaces it when an
 * exception is caught, and the disconnect status replaces it only when everything before was OK.
 */
using System;
using Lanvilia.IR;
using Lanvilia.IR.Registers;

public class MRRegisterOperations
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        Arm controller = new Arm(controllerIP, useLocalProxy);

        // A failed connect returns here, before the try, so Disconnect is not called for a
        // controller that never connected.
        StatusCode result = controller.ConnectSync();
        Console.WriteLine(result != StatusCode.OK ? result.GetDescription() : "连接成功/Successfully connected.");

        if (result != StatusCode.OK)
        {
            return result;
        }

        try
        {
            // 写入MR寄存器/Write to MR Register
            int regNum = 1;
            int regValue = 9;

            // The two empty strings are passed as given; the read and delete below use the same
            // regNum, so all three calls target register 1.
            result = controller.Registers.Write_MR(regNum, regValue, "", "");
            if (result == StatusCode.OK)
            {
                Console.WriteLine("写入MR寄存器成功/Write MR Register Success");
            }
            else
            {
                Console.WriteLine($"写入MR寄存器失败/Write MR Register Failed: {result.GetDescription()}");
            }

            // 读取MR寄存器/Read from MR Register
            (int mrValue, result) = controller.Registers.Read_MR(regNum);
            if (result == StatusCode.OK)
            {
                Console.WriteLine($"读取MR寄存器成功/Read MR Register Success: 值/Value = {mrValue}");
            }
            else
            {
                Console.WriteLine($"读取MR寄存器失败/Read MR Register Failed: {result.GetDescription()}");
            }

            // 删除MR寄存器/Delete MR Register
            result = controller.Registers.Delete_MR(regNum);
            if (result == StatusCode.OK)
            {
                Console.WriteLine("删除MR寄存器成功/Delete MR Register Success");
            }
            else
            {
                Console.WriteLine($"删除MR寄存器失败/Delete MR Register Failed: {result.GetDescription()}");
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
                // A disconnect error replaces result only when nothing earlier failed, so the
                // first failure wins: if both delete and disconnect fail, Run returns the delete
                // status.
                if (result == StatusCode.OK) result = disconnectResult;
            }
        }

        return result;
    }
}
