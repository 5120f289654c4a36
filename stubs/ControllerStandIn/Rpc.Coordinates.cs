// Part of the controller stand-in (see Controller.cs): user frames (coordinate_manager) and tool
// frames (tool_manager), kept by id so that what is set is what is read back.
using Newtonsoft.Json.Linq;

namespace StandIn;

public static partial class Rpc
{
    private static void AddCoordinateCalls()
    {
        foreach (var (manager, frames, add, update, delete, get, list, summary) in new[]
        {
            ("coordinate_manager", R.UserFrames, "addUserCoord", "updateUserCoord", "deleteUserCoord", "getUserCoordInfoById", "getAllValidUserCoordSummaryInfo", "user_coord_summary"),
            ("tool_manager", R.ToolFrames, "addTool", "updateTool", "deleteTool", "getToolInfoById", "getAllValidToolSummaryInfo", "tool_summary_info"),
        })
        {
            // Bodies are {"param": {"id", "name", "comment", "group_id", "data": {"data": [x, y, z, c, b, a]}}}
            // or {"param": {"id"}}.
            Calls[$"rpc/{manager}/{add}"] = b => Store(frames, (JObject)b["param"], FrameId(b), adding: true);
            Calls[$"rpc/{manager}/{update}"] = b => Store(frames, (JObject)b["param"], FrameId(b), adding: false);
            Calls[$"rpc/{manager}/{delete}"] = b => frames.Remove(FrameId(b)) ? null : throw new RpcError(AlarmService.NotFound);
            // A frame not held reads as group -1, the controller's "no such frame".
            Calls[$"rpc/{manager}/{get}"] = b => frames.GetValueOrDefault(FrameId(b))
                ?? JObject.FromObject(new { id = FrameId(b), name = "", comment = "", group_id = -1, data = new { data = new double[6] } });
            Calls[$"rpc/{manager}/{list}"] = _ => new Dictionary<string, object>
            {
                [summary] = frames.Values.Select(f => new { id = f["id"], name = f["name"], comment = f["comment"], group_id = f["group_id"] }),
            };
        }
    }

    private static int FrameId(JObject body) => (int)body["param"]["id"] is >= 1 and <= 15 ? (int)body["param"]["id"] : throw new RpcError(AlarmService.InvalidParameter);
}
