/*
 * Connects, asks the arm for its model information, prints it when the query succeeds, and then
 * disconnects. The value returned is the connect failure, or else the query's status. An exception
 * is mapped to OtherReason. A disconnect error is returned only when nothing before it had failed.
 */
using Lanvilia.IR;
using System;

public class GetArmModelInfo
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        var arm = new Arm(controllerIP, useLocalProxy);

        //连接机器人
        var ret = arm.Connect().GetAwaiter().GetResult();
        if (ret != StatusCode.OK)
        {
            Console.WriteLine("Connect Robot Failed: " + ret.GetDescription());
            return ret;
        }

        try
        {
            (var modelInfo, ret) = arm.GetArmModelInfo();
            // The tuple assignment overwrites ret with the query status. modelInfo is printed
            // through string concatenation, and only when that status is OK.
            if (ret != StatusCode.OK)
            {
                Console.WriteLine("Get Robot Model Failed: " + ret.GetDescription());
            }
            else
            {
                Console.WriteLine("Model: " + modelInfo);
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("执行过程中发生异常/Exception occurred during execution: " + ex.Message);
            // An exception thrown by the query is turned into OtherReason here, so it never leaves
            // Run as an exception.
            ret = StatusCode.OtherReason;
        }
        finally
        {
            //断开机器人连接
            var disconnectStatus = arm.Disconnect();
            if (disconnectStatus != StatusCode.OK)
            {
                Console.WriteLine(disconnectStatus.GetDescription());
                if (ret == StatusCode.OK)
                    ret = disconnectStatus;
            }
        }

        return ret;
    }
}
