/*
 * Opens a connection to the controller, prints the arm's own connection check, then disconnects,
 * returning the first StatusCode that is not OK. A connect failure returns at once without calling
 * Disconnect. An exception from IsConnect becomes OtherReason, and a failed disconnect replaces
 * the result only when every earlier step was OK.
 */
using Lanvilia.IR;
using System;

public class Connect
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        var arm = new Arm(controllerIP, useLocalProxy);

        // 连接机器人
        var ret = arm.Connect().GetAwaiter().GetResult();
        if (ret != StatusCode.OK)
        {
            Console.WriteLine("Connect Robot Failed: " + ret.GetDescription());
            return ret;
        }

        try
        {
            bool connected = arm.IsConnect();
            Console.WriteLine("Connected: " + connected);
        }
        catch (Exception ex)
        {
            Console.WriteLine("执行过程中发生异常/Exception occurred during execution: " + ex.Message);
            ret = StatusCode.OtherReason;
        }
        finally
        {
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
