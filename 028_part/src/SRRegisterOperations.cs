/*
 * Connects to one controller, writes the text "test" into string SR register 1, reads it back,
 * deletes it, and disconnects before returning one status. Each step prints its outcome, and a
 * failed step does not skip the rest. The result is the connect error if connecting fails.
 * Otherwise it is the delete status, replaced by OtherReason when an exception is caught and by
 * the disconnect status only when all prior steps returned OK.
 */
using System;
using Lanvilia.IR;
using Lanvilia.IR.Registers;

public class SRRegisterOperations
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        Arm controller = new Arm(controllerIP, useLocalProxy);

        StatusCode result = controller.ConnectSync();
        Console.WriteLine(result != StatusCode.OK ? result.GetDescription() : "连接成功/Successfully connected.");

        if (result != StatusCode.OK)
        {
            // This early return precedes the try, so no Disconnect happens for a connection that
            // was never made.
            return result;
        }

        try
        {
            // 写入SR寄存器/Write to SR Register
            int regNum = 1;
            string regValue = "test";

            // The two empty strings are passed as given; read and delete reuse regNum, so all
            // three calls act on register 1.
            result = controller.Registers.Write_SR(regNum, regValue, "", "");
            if (result == StatusCode.OK)
            {
                Console.WriteLine("写入SR寄存器成功/Write SR Register Success");
            }
            else
            {
                Console.WriteLine($"写入SR寄存器失败/Write SR Register Failed: {result.GetDescription()}");
            }

            // 读取SR寄存器/Read from SR Register
            (string srValue, result) = controller.Registers.Read_SR(regNum);
            if (result == StatusCode.OK)
            {
                Console.WriteLine($"读取SR寄存器成功/Read SR Register Success: 值/Value = {srValue}");
            }
            else
            {
                Console.WriteLine($"读取SR寄存器失败/Read SR Register Failed: {result.GetDescription()}");
            }

            // 删除SR寄存器/Delete SR Register
            result = controller.Registers.Delete_SR(regNum);
            if (result == StatusCode.OK)
            {
                Console.WriteLine("删除SR寄存器成功/Delete SR Register Success");
            }
            else
            {
                Console.WriteLine($"删除SR寄存器失败/Delete SR Register Failed: {result.GetDescription()}");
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
                // The disconnect status becomes the result only if nothing failed before it, so
                // the first error is the one returned.
                if (result == StatusCode.OK) result = disconnectResult;
            }
        }

        return result;
    }
}
