/*
 * Connects, sets polling mode and registers a joint-position query, then polls it 100 times,
 * printing the timestamp and joints of every returned message. Item2 of the query result is the id
 * used both for polling and for unsubscribing.
 */
using Lanvilia.IR.SubPub;
using Lanvilia.IR;
using System.Text.Json;

/// <summary>
/// 订阅轮询教程。
/// </summary>
public class PollingReceiving
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        var subPub = SubPubFactory.CreateSubPub();

        var connectionStatus = subPub.Connect(controllerIP);
        if (!connectionStatus.OK())
            return connectionStatus;
        var statusCode = subPub.SetPubType(PubTypes.POLLING);
        if (!statusCode.OK())
        {
            subPub.Disconnect();
            return statusCode;
        }
        var res = subPub.QueryJointPosition(0.1);
        if (!res.Item1.OK())
        {
            subPub.Disconnect();
            return res.Item1;
        }

        // With a 10 ms sleep per round, the 100 rounds take at least about one second, and a null
        // result just skips that round.
        for (int i = 0; i < 100; i++)
        {
            Thread.Sleep(10);

            var messages = subPub.Polling(res.Item2);
            if (messages != null)
            {
                foreach (var message in messages)
                {
                    var timestamp = (DateTime)message["Timestamp"];
                    Point curJpos = (Point)message["CurJpos"];
                    Console.WriteLine($"Time: {timestamp}, Joint Positions: {JsonSerializer.Serialize(curJpos.joints)}");
                }
            }
        }
        // Unsubscribe from the joint position updates
        subPub.Unsubscribe(messageId: res.Item2);

        subPub.Disconnect();

        return StatusCodes.OK;
    }
}
