// Part of the controller stand-in (see Controller.cs): the /ws subscription socket on the RPC port.
// It takes {"cmd": "addTopic" | "addRegTopic" | "addIoTopic", "param": {"id", "frequency", ...}} and
// publishes, for each subscription, "frequency" JSON messages a second with the current values of
// what it names, until the client closes.
using System.Net.WebSockets;
using System.Text;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;

namespace StandIn;

public static class Subscriptions
{
    public static async Task Serve(HttpContext ctx)
    {
        using WebSocket socket = await ctx.WebSockets.AcceptWebSocketAsync();
        using var closed = new CancellationTokenSource();
        var send = new SemaphoreSlim(1);
        var buffer = new byte[16384];
        while (socket.State == WebSocketState.Open)
        {
            var message = new MemoryStream();
            WebSocketReceiveResult result;
            do
            {
                result = await socket.ReceiveAsync(buffer, CancellationToken.None);
                message.Write(buffer, 0, result.Count);
            } while (!result.EndOfMessage);
            if (result.MessageType == WebSocketMessageType.Close) break;
            var request = JObject.Parse(Encoding.UTF8.GetString(message.ToArray()));
            Func<JObject> values = Values((string)request["cmd"], (JObject)request["param"]);
            if (values == null) continue;
            int period = 1000 / Math.Clamp((int)request["param"]["frequency"], 1, 1000);
            _ = Task.Run(async () =>
            {
                while (!closed.IsCancellationRequested)
                {
                    JObject published;
                    lock (Controller.Robot) published = values();
                    await send.WaitAsync();
                    try
                    {
                        if (socket.State != WebSocketState.Open) return;
                        await socket.SendAsync(Encoding.UTF8.GetBytes(published.ToString(Newtonsoft.Json.Formatting.None)), WebSocketMessageType.Text, true, CancellationToken.None);
                    }
                    catch (WebSocketException) { return; }
                    finally { send.Release(); }
                    await Task.Delay(period);
                }
            });
        }
        closed.Cancel();
        await send.WaitAsync();
        try
        {
            if (socket.State == WebSocketState.CloseReceived)
                await socket.CloseAsync(WebSocketCloseStatus.NormalClosure, "closed", CancellationToken.None);
        }
        finally { send.Release(); }
    }

    /// <summary>What one subscription publishes: its id and a value for each path it names.</summary>
    private static Func<JObject> Values(string cmd, JObject param)
    {
        Robot r = Controller.Robot;
        int id = (int)param["id"];
        switch (cmd)
        {
            case "addTopic":
                var paths = param["subPaths"].ToObject<string[]>();
                return () => Message(id, paths.Select(p => (p, Topic(r, p))));
            case "addRegTopic":
                string type = (string)param["subPath"];
                var regIds = param["regIds"].ToObject<int[]>();
                return () => Message(id, regIds.Select(i => ($"{type}[{i}]",
                    (object)(r.Registers[type.ToLowerInvariant()].TryGetValue(i, out var register) ? register["value"] ?? register : null))));
            case "addIoTopic":
                var io = param["ioList"].Select(x => ((string)x["subPath"], (int)x["ioNum"])).ToArray();
                return () => Message(id, io.Select(x => ($"{x.Item1}[{x.Item2}]",
                    (object)(r.Signals.TryGetValue(x.Item1, out var bits) && x.Item2 >= 0 && x.Item2 < bits.Length ? bits[x.Item2] : null))));
            default:
                return null;
        }
    }

    private static JObject Message(int id, IEnumerable<(string Key, object Value)> values)
    {
        var message = new JObject { ["id"] = id };
        foreach (var (key, value) in values) message[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
        return message;
    }

    private static object Topic(Robot r, string path) => path.Split('/').Last() switch
    {
        "joints" => r.Joints.ToArray(),
        "tcp_current_cartesian" => Rpc.ToCart(r.Joints),
        "current_coordinate" => r.UserFrameId,
        "current_tool" => r.ToolFrameId,
        "global_vel_ratio" => r.VelRatio,
        "RunningStatus" or "RobotStatus" => r.RobotState,
        "InterpreterStatus" => Rpc.InterpreterStatus(),
        "CtrlStatus" => r.CtrlState,
        "ServoStatus" => r.ServoState,
        "UserOpMode" => r.UserOpMode,
        _ => null,
    };
}
