using IR = Lanvilia.IR;
using System.Collections.Concurrent;

/// <summary>
/// 回调方式接收订阅消息（Receiving Subscription in Callback Mode）
/// </summary>
public class CallbackReceiving
{
    /// <summary>
    /// 回调方式接收订阅消息（Receiving Subscription in Callback Mode）
    /// </summary>
    /// <param name="controllerIP">控制器IP地址（Controller IP Address）</param>
    /// <param name="useLocalProxy">是否使用本地代理（Whether to use local proxy）</param>
    /// <returns>执行状态（Execution Status）</returns>
    public static IR.StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        // Both the arm connection and the subscription socket are opened here and closed in the
        // finally block, so each run releases both even when a subscribe or receive step throws.
        IR.Arm arm = new IR.Arm(controllerIP, useLocalProxy);
        var result = arm.ConnectSync();
        // A failed connect is only printed; the subscription steps still run, and any failure
        // there lands in the catch and returns OtherReason.
        Console.WriteLine(result == IR.StatusCode.OK ? "连接成功/Successfully connected." : result.GetDescription());

        var subPub = arm.SubPub;

        try
        {
            Console.WriteLine("开始回调方式接收消息测试/Starting Callback Receiving Test");
            
            // 连接WebSocket
            subPub.Connect().Wait();
            Console.WriteLine("WebSocket连接成功/WebSocket Connected Successfully");

            // 订阅机器人状态
            IR.Types.RobotTopicType[] robotTypes = new[]
            {
                IR.Types.RobotTopicType.TopicCurrentJoint,
                IR.Types.RobotTopicType.TopicVelocity
            };
            subPub.SubscribeStatus(robotTypes, 100).Wait();
            Console.WriteLine("机器人状态订阅成功/Robot Status Subscription Successful");

            // 订阅寄存器
            int[] registerIndices = { 1, 2, 3 };
            subPub.SubscribeRegister(IR.Types.RegTopicType.R, registerIndices, 100).Wait();
            Console.WriteLine("寄存器订阅成功/Register Subscription Successful");

            // 订阅IO
            (IR.Types.IOTopicType type, int index)[] ioPairs = new[]
            {
                (IR.Types.IOTopicType.DI, 0),
                (IR.Types.IOTopicType.DO, 1)
            };
            subPub.SubscribeIO(ioPairs, 100).Wait();
            Console.WriteLine("IO订阅成功/IO Subscription Successful");

            // 设置回调函数
            int messageCount = 0;
            int maxMessages = 10; // 设置接收10条消息后停止

            Console.WriteLine("开始接收消息/Starting to receive messages...");

            // The counter and the disconnect at ten messages live inside the callback, so it alone
            // decides when receiving ends; the Wait after StartReceiving blocks this thread until
            // then.
            subPub.StartReceiving(async (message) =>
            {
                messageCount++;
                Console.WriteLine($"\n=== 收到第{messageCount}条消息/Received Message #{messageCount} ===");
                
                foreach (var kv in message)
                {
                    Console.WriteLine($"{kv.Key}: {kv.Value}");
                }

                // 当接收到足够消息后断开连接
                if (messageCount >= maxMessages)
                {
                    Console.WriteLine($"已接收{maxMessages}条消息，准备断开连接/Received {maxMessages} messages, preparing to disconnect");
                    // The socket is closed from inside the callback itself, which is how the loop
                    // started by StartReceiving is brought to an end.
                    subPub.Disconnect().Wait();
                    Console.WriteLine("WebSocket断开成功/WebSocket Disconnected Successfully");
                }

                await Task.CompletedTask;
            }).Wait();

            Console.WriteLine("回调方式接收消息测试完成/Callback Receiving Test Completed");
            return IR.StatusCode.OK;
        }
        catch (Exception ex)
        {
            Console.WriteLine("执行过程中发生异常/Exception occurred during execution: " + ex.Message);
            return IR.StatusCode.OtherReason;
        }
        finally
        {
            // The value assigned to result here is never returned, because the return value is
            // already fixed by the try or catch; a failed arm disconnect is only printed. The
            // socket is closed here too unless the callback closed it already.
            subPub?.Disconnect().Wait();
            var disconnectStatus = arm.Disconnect();
            if (disconnectStatus != IR.StatusCode.OK)
            {
                Console.WriteLine(disconnectStatus.GetDescription());
                if (result == IR.StatusCode.OK)
                    result = disconnectStatus;
            }
        }
    }
}
