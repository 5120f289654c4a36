// Part of the controller stand-in (see Controller.cs): the file service on port 5606. POST / takes
// {"cmd": ..., "param": "<path>", ...}; files are kept in memory by their path under robot_data/.
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;

namespace StandIn;

public static partial class FileService
{
    private static Dictionary<string, string> Files => Controller.Robot.Files;

    /// <summary>Download type labels and the directory each reads from.</summary>
    private static readonly Dictionary<string, string> TypeDirectories = new()
    {
        ["UserProgram"] = "robot_data/progs/plains",
        ["BlockProgram"] = "robot_data/progs/blocks",
        ["Trajectory"] = "robot_data/progs/trajectory",
        ["TrajectoryCsv"] = "robot_data/progs/robot_tmp",
    };

    public static object Call(string path, IQueryCollection query, JObject body)
    {
        if (path.StartsWith("lanvilia_sdk/")) return Trajectories.Web(path, query);
        if (path == "filetransfertool/download")
            return TypeDirectories.TryGetValue((string)body["type"] ?? "", out var directory)
                && Files.TryGetValue($"{directory}/{body["file"]}", out var content) ? Encoding.UTF8.GetBytes(content) : null;
        if (path == "uf_tf") return FrameCalculation.Call(body);
        if (path != "") return null;

        string file = Normalize((string)body["param"]);
        switch ((string)body["cmd"])
        {
            case "is_exist":
                return Controller.Envelope(Files.ContainsKey(file) ? 0 : -1);
            case "is_prog_exist":
                // A program is the set of files "<name>.<ext>" in its directory.
                return Controller.Envelope(Files.Keys.Any(f => Path.ChangeExtension(f, null) == file) ? 0 : -1);
            case "write_file":
                Files[file] = (string)body["file_content"] ?? "";
                return Controller.Envelope("ok");
            case "read_file":
                if (!Files.TryGetValue(file, out var text)) return Controller.Envelope("file not found: " + file, 1002);
                return Controller.Envelope((string)body["type"] == "json" ? JToken.Parse(text) : text);
            case "delete_file_or_folder":
                // The last part of the path is a pattern, e.g. "name.*" for all of a program's files.
                var pattern = new Regex("^" + Path.GetFileName(file) + "$");
                var deleted = Files.Keys.Where(f => Path.GetDirectoryName(f) == Path.GetDirectoryName(file) && pattern.IsMatch(Path.GetFileName(f))).ToList();
                deleted.ForEach(f => Files.Remove(f));
                return deleted.Count > 0 ? Controller.Envelope("ok") : Controller.Envelope("file not found: " + file, 1002);
            case "pick_dir_list":
                string dir = Normalize((string)body["dir_list"]);
                return Controller.Envelope(Files.Keys.Where(f => Path.GetDirectoryName(f) == dir).Select(f => new[] { Path.GetFileName(f), "file" }));
            case "get_file_service_version":
                return Controller.Envelope("1.0.0");
            default:
                return Controller.Envelope("unknown cmd " + body["cmd"], 1001);
        }
    }

    /// <summary>"/root/robot_data/x" and "robot_data/x" name the same file.</summary>
    private static string Normalize(string path) => path == null ? null : path[Math.Max(0, path.IndexOf("robot_data/"))..];
}
