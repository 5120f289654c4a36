// Stand-in for the robot controller, which is a device that cannot be had here. It listens on
// 127.0.0.1 at the controller's ports, keeps the robot's state in memory (Robot.cs) and answers
// each call from that state and the request, in the envelopes the SDK reads:
//   5609  RPC /rpc/... (Rpc.cs) and the /ws subscription socket (Subscriptions.cs)
//   5606  file service, trajectory transform, uf/tf web calls (FileService.cs)
//   5607  alarm service, ?cmd=... (AlarmService.cs)
//   5615 / 5616  extension list/toggle and extension service calls (Extensions.cs)
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json.Linq;
using System.Net;

namespace StandIn;

public static class Controller
{
    public const int RpcPort = 5609, FilePort = 5606, AlarmPort = 5607, ExtensionPort = 5615, ExtensionServicePort = 5616;

    /// <summary>The robot whose state every reply is computed from.</summary>
    public static readonly Robot Robot = new();

    public static WebApplication Start()
    {
        var builder = WebApplication.CreateBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.ConfigureKestrel(k =>
        {
            foreach (int port in new[] { RpcPort, FilePort, AlarmPort, ExtensionPort, ExtensionServicePort })
                k.Listen(IPAddress.Loopback, port);
        });
        var app = builder.Build();
        app.UseWebSockets();
        app.Run(Dispatch);
        app.Start();
        Console.WriteLine($"Controller stand-in on 127.0.0.1: {RpcPort} {FilePort} {AlarmPort} {ExtensionPort} {ExtensionServicePort}");
        return app;
    }

    private static async Task Dispatch(HttpContext ctx)
    {
        if (ctx.Connection.LocalPort == RpcPort && ctx.Request.Path == "/ws" && ctx.WebSockets.IsWebSocketRequest)
        {
            await Subscriptions.Serve(ctx);
            return;
        }
        string body = await new StreamReader(ctx.Request.Body).ReadToEndAsync();
        JObject request = string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body);
        string path = ctx.Request.Path.Value.TrimStart('/');
        object reply;
        string json = null;
        lock (Robot)
        {
            reply = ctx.Connection.LocalPort switch
            {
                RpcPort => Rpc.Call(path, request),
                FilePort => FileService.Call(path, ctx.Request.Query, request),
                AlarmPort => AlarmService.Call(ctx.Request.Query, request),
                ExtensionPort => Extensions.Manage(path),
                ExtensionServicePort => Extensions.Serve(path, ctx.Request.Query),
                _ => null,
            };
            // Serialised under the lock: a reply may hold the live state it was read from.
            if (reply is not (null or byte[])) json = JToken.FromObject(reply).ToString(Newtonsoft.Json.Formatting.None);
        }
        if (reply == null)
        {
            ctx.Response.StatusCode = 404;
            return;
        }
        if (reply is byte[] bytes)
        {
            ctx.Response.ContentType = "application/octet-stream";
            await ctx.Response.Body.WriteAsync(bytes);
            return;
        }
        ctx.Response.ContentType = "application/json";
        await ctx.Response.WriteAsync(json);
    }

    /// <summary>The web services' envelope: {"statusCode": 1000, "param": {"result": ...}}.</summary>
    public static object Envelope(object result, int statusCode = 1000) => new { statusCode, param = new { result } };
}
