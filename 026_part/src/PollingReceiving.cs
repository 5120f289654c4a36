using IR = Lanvilia.IR;
using System.Collections.Concurrent;

/// <summary>
/// 轮询方式接收订阅消息（Receiving Subscription in Polling Mode）
/// </summary>
public class PollingReceiving
{
    /// <summary>
    /// 轮询方式接收订阅消息（Receiving Subscription in Polling Mode）
    /// </summary>
    /// <param name="controllerIP">控制器IP地址（Controller IP Address）</param>
    /// <param name="useLocalProxy">是否使用本地代理（Whether to use local proxy）</param>
    /// <returns>执行状态（Execution Status）</returns>
    public static IR.StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        IR.Arm arm = new IR.Arm(controllerIP, useLocalProxy);
        // As in callback mode, a failed connect is printed but not returned, and later failures
        // surface through the catch.
        var result = arm.ConnectSync();
        Console.WriteLine(result == IR.StatusCode.OK ? "连接成功/Successfully connected." : result.GetDescription());

        var subPub = arm.SubPub;

        try
        {
            Console.WriteLine("开始轮询方式接收消息测试/Starting Polling Receiving Test");
            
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

            // 轮询接收消息
            int messageCount = 0;
            int maxMessages = 10; // 设置接收10条消息后停止
            var receiveStatus = IR.StatusCode.OK;

            Console.WriteLine("开始轮询接收消息/Starting to poll messages...");

            do
            {
                // The counter rises before Receive, so a message that fails still counts toward
                // the limit of ten.
                messageCount++;
                
                // 接收一条消息
                try
                {
                    // Result blocks until a message arrives, with no timeout of its own; a failure
                    // stops polling but still falls through to the socket disconnect below.
                    var message = subPub.Receive().Result;
                    Console.WriteLine($"\n=== 收到第{messageCount}条消息/Received Message #{messageCount} ===");
                    
                    foreach (var kv in message)
                    {
                        Console.WriteLine($"{kv.Key}: {kv.Value}");
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("接收消息时发生异常/Exception while receiving message: " + ex.Message);
                    // Breaking out of the loop instead of returning lets the disconnect below
                    // still run; the run then reports the failure.
                    receiveStatus = IR.StatusCode.OtherReason;
                    break;
                }

            } while (messageCount < maxMessages);

            // 断开连接
            subPub.Disconnect().Wait();
            Console.WriteLine("WebSocket断开成功/WebSocket Disconnected Successfully");
            Console.WriteLine("轮询方式接收消息测试完成/Polling Receiving Test Completed");
            return receiveStatus;
        }
        catch (Exception ex)
        {
            Console.WriteLine("执行过程中发生异常/Exception occurred during execution: " + ex.Message);
            return IR.StatusCode.OtherReason;
        }
        finally
        {
            // Any status assigned here is discarded, since the returned value is already set by
            // the try or catch. The socket is closed here too unless polling closed it already.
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
