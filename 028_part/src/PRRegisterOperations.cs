/*
 * Connects to one controller, writes a joint-space pose record into PR register 1, reads it back,
 * deletes it, and disconnects before returning one status. The pose is built as a PoseRegister
 * object. Its Id field, not a separate index argument, selects the register on write. Each step
 * prints its outcome and later steps still run. The returned status is the last call's unless an
 * exception or a disconnect error replaces it.
 */
using System;
using Lanvilia.IR;
using Lanvilia.IR.Types;
using Lanvilia.IR.Registers;

public class PRRegisterOperations
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        Arm controller = new Arm(controllerIP, useLocalProxy);

        StatusCode result = controller.ConnectSync();
        Console.WriteLine(result != StatusCode.OK ? result.GetDescription() : "连接成功/Successfully connected.");

        if (result != StatusCode.OK)
        {
            // Returning before the try skips the finally block, so Disconnect only runs for a
            // controller that connected.
            return result;
        }

        try
        {
            // 写入PR寄存器/Write to PR Register
            int regNum = 1;
            // Id must stay equal to regNum: the write goes to Id while the read and delete use
            // regNum, so changing only one makes them act on different registers. Pt is Joint and
            // only the six joint values are filled, with CartData left null.
            var poseRegister = new PoseRegister
            {
                Id = 1,
                Name = "Test",
                Comment = "Test",
                PoseRegisterData = new PoseRegisterData()
                {
                    Pt = PoseType.Joint,
                    Joint = new Joint() { J1 = 6.6, J2 = 6.6, J3 = 6.6, J4 = 6.6, J5 = 6.6, J6 = 6.6 },
                    CartData = null
                }
            };

            result = controller.Registers.Write_PR(poseRegister);
            if (result == StatusCode.OK)
            {
                Console.WriteLine("写入PR寄存器成功/Write PR Register Success");
            }
            else
            {
                Console.WriteLine($"写入PR寄存器失败/Write PR Register Failed: {result.GetDescription()}");
            }

            // 读取PR寄存器/Read from PR Register
            (PoseRegister prRead, result) = controller.Registers.Read_PR(regNum);
            if (result == StatusCode.OK)
            {
                // prRead is dereferenced only on the OK branch, where the read is expected to have
                // produced a record.
                Console.WriteLine($"读取PR寄存器成功/Read PR Register Success: ID = {prRead.Id}");
            }
            else
            {
                Console.WriteLine($"读取PR寄存器失败/Read PR Register Failed: {result.GetDescription()}");
            }

            // 删除PR寄存器/Delete PR Register
            result = controller.Registers.Delete_PR(regNum);
            if (result == StatusCode.OK)
            {
                Console.WriteLine("删除PR寄存器成功/Delete PR Register Success");
            }
            else
            {
                Console.WriteLine($"删除PR寄存器失败/Delete PR Register Failed: {result.GetDescription()}");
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
                // Keeping the first failure: a disconnect error becomes the result only when the
                // delete, or an earlier stage, did not already fail.
                if (result == StatusCode.OK) result = disconnectResult;
            }
        }

        return result;
    }
}
