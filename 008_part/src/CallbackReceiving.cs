/*
 * Connects to a controller, switches publishing to callback mode and subscribes a handler that
 * prints each joint-position message's timestamp and joints as JSON. Every failure after
 * connecting disconnects before returning its status. The console then blocks until A or a is
 * pressed, after which it disconnects and returns OK.
 */
using Lanvilia.IR.SubPub;
using Lanvilia.IR;
using System.Text.Json;

/// <summary>
/// 订阅回调教程。
/// </summary>
public class CallbackReceiving
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        var subPub = SubPubFactory.CreateSubPub();

        var connectionStatus = subPub.Connect(controllerIP);
        if (!connectionStatus.OK())
            return connectionStatus;
        // The publish type is set after connecting and before subscribing, and a failure here
        // still releases the open connection.
        var statusCode = subPub.SetPubType(PubTypes.CALLBACK);
        if (!statusCode.OK())
        {
            subPub.Disconnect();
            return statusCode;
        }

        int messageCount = 0;
        int maxMessages = 100;
        // The handler counts messages; once 100 have arrived it unsubscribes with the
        // subscription id that the subscribe call returned.
        string? subscriptionId = null;
        var res = subPub.SubscribeJointPosition(async message =>
        {
            DateTime timestamp = (DateTime)message["Timestamp"];
            Point curJpos = (Point)message["CurJpos"];
            Console.WriteLine($"Time: {timestamp}, Joint Positions: {JsonSerializer.Serialize(curJpos.joints)}");
            messageCount++;

            await Task.Delay(10);
            if (messageCount >= maxMessages)
            {
                subPub.Unsubscribe(subscriptionId!);
            }

        }, 0.1);

        if (!res.StatusCode!.OK())
        {
            subPub.Disconnect();
            return res.StatusCode!;
        }
        // Item2 is the subscription id, as in the polling sample.
        subscriptionId = res.Item2;

        // This loop does not depend on the message count, so a key press is needed to finish even
        // after the handler has unsubscribed.
        bool stopflag = true;
        do
        {
            var key = Console.ReadKey();
            char keyChar = key.KeyChar;
            if (keyChar == 'A' || keyChar == 'a')
            {
                stopflag = false;
            }
            else
            {
                Console.WriteLine("按A结束循环");
            }
        } while (stopflag);

        subPub.Disconnect();
        return StatusCodes.OK;
    }
}
