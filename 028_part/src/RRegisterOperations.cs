/*
 * Connects to one controller, writes 9.9 into numeric R register 1, reads it back as a double,
 * deletes it, and disconnects before returning one status. Each step prints success or the status
 * description, and failures do not stop later steps. The return value is the connect error if
 * connecting fails. Otherwise it is the delete status, replaced by OtherReason when an exception
 * is caught and by the disconnect status only if everything before was OK.
 */
using System;
using Lanvilia.IR;
using Lanvilia.IR.Registers;

public class RRegisterOperations
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        Arm controller = new Arm(controllerIP, useLocalProxy);

        StatusCode result = controller.ConnectSync();
        Console.WriteLine(result != StatusCode.OK ? result.GetDescription() : "连接成功/Successfully connected.");

        // Returning before the try skips the finally block, so Disconnect is only called after a
        // successful connect.
        if (result != StatusCode.OK)
        {
            return result;
        }

        try
        {
            // 写入R寄存器/Write to R Register
            int regNum = 1;
            double regValue = 9.9;

            result = controller.Registers.Write_R(regNum, regValue, "", "");
            if (result == StatusCode.OK)
            {
                Console.WriteLine("写入R寄存器成功/Write R Register Success");
            }
            else
            {
                Console.WriteLine($"写入R寄存器失败/Write R Register Failed: {result.GetDescription()}");
            }

            // 读取R寄存器/Read from R Register
            (double rValue, result) = controller.Registers.Read_R(regNum);
            if (result == StatusCode.OK)
            {
                Console.WriteLine($"读取R寄存器成功/Read R Register Success: 值/Value = {rValue}");
            }
            else
            {
                Console.WriteLine($"读取R寄存器失败/Read R Register Failed: {result.GetDescription()}");
            }

            // 删除R寄存器/Delete R Register
            result = controller.Registers.Delete_R(regNum);
            if (result == StatusCode.OK)
            {
                Console.WriteLine("删除R寄存器成功/Delete R Register Success");
            }
            else
            {
                Console.WriteLine($"删除R寄存器失败/Delete R Register Failed: {result.GetDescription()}");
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
                // Only a clean run lets the disconnect error become the result, so an earlier
                // failure is never masked by it.
                if (result == StatusCode.OK) result = disconnectResult;
            }
        }

        return result;
    }
}
