// Part of the controller stand-in (see Controller.cs): the extension service. Port 5615 lists,
// shows and toggles the stand-in's own extensions; port 5616 runs their commands, computed from
// the query: GET /<name>/<command>?... answers {"result": ...}.
using Microsoft.AspNetCore.Http;

namespace StandIn;

public static class Extensions
{
    public class Extension
    {
        public string Name, Description;
        public bool Enabled = true;
        public int Port;
        public Dictionary<string, Func<IQueryCollection, object>> Commands;
    }

    public static readonly Dictionary<string, Extension> All = new[]
    {
        new Extension
        {
            Name = "MathService", Description = "Arithmetic on query numbers", Port = Controller.ExtensionServicePort,
            Commands = new() { ["add"] = q => double.Parse(q["a"]) + double.Parse(q["b"]) },
        },
    }.ToDictionary(e => e.Name);

    /// <summary>Port 5615: GET /extensions, /extension/&lt;name&gt; and /extension/&lt;name&gt;/toggle.</summary>
    public static object Manage(string path)
    {
        string[] parts = path.Split('/');
        if (path == "extensions") return Controller.Envelope(All.Values.Select(Info));
        if (parts[0] != "extension" || parts.Length > 3 || !All.TryGetValue(parts[1], out var extension))
            return Controller.Envelope($"extension {path} not found", 1004);
        if (parts.Length == 3)
        {
            if (parts[2] != "toggle") return null;
            extension.Enabled = !extension.Enabled;
        }
        return Controller.Envelope(Info(extension));
    }

    /// <summary>Port 5616: GET /&lt;name&gt;/&lt;command&gt;?...; null (404) for a name or command not held.</summary>
    public static object Serve(string path, IQueryCollection query)
    {
        string[] parts = path.Split('/');
        return parts.Length == 2 && All.TryGetValue(parts[0], out var extension) && extension.Commands.TryGetValue(parts[1], out var command)
            ? new { result = command(query) } : null;
    }

    private static object Info(Extension e) => new
    {
        extension = new
        {
            name = e.Name, author = "stand-in", type = "service", scriptLang = "csharp", description = e.Description,
            version = "1.0.0", contact = "", copyright = "", license = "", entry = e.Name, url = "",
        },
        state = new { enabled = e.Enabled, isRunning = e.Enabled, containerId = e.Enabled ? e.Name.ToLowerInvariant() : "", port = e.Port },
    };
}
