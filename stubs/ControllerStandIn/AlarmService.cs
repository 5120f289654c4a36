// Part of the controller stand-in (see Controller.cs): the alarm service on port 5607. The
// alarms are the stand-in's own, raised by what happens to it (an E-stop, a rejected command).
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;

namespace StandIn;

public static class AlarmService
{
    public const long EStop = 0x11010001, InvalidParameter = 0x11020001, NotFound = 0x11020002,
        WrongMode = 0x11020003, EStopActive = 0x11020004;

    /// <summary>Level (higher is more serious), Chinese and English text of each alarm.</summary>
    private static readonly Dictionary<long, (int Level, string Cn, string En)> Table = new()
    {
        [EStop] = (3, "急停已触发", "Emergency stop triggered"),
        [InvalidParameter] = (1, "参数无效", "Invalid parameter"),
        [NotFound] = (1, "对象不存在", "Object not found"),
        [WrongMode] = (2, "当前模式不允许此操作", "Operation not allowed in the current mode"),
        [EStopActive] = (2, "急停状态下不能执行", "Not allowed while the emergency stop is active"),
    };

    public static string Hex(long code) => code.ToString("X16");

    public static object Call(IQueryCollection query, JObject body)
    {
        Robot robot = Controller.Robot;
        string cmd = (string)query["cmd"] ?? (string)body["cmd"];
        switch (cmd)
        {
            case "get_alarm_code_detail":
                string text = long.TryParse(query["alarm_code"], System.Globalization.NumberStyles.HexNumber, null, out long code)
                    && Table.TryGetValue(code, out var alarm) ? (query["language"] == "en" ? alarm.En : alarm.Cn) : null;
                return text == null ? Controller.Envelope("unknown alarm code " + query["alarm_code"], 1001) : Controller.Envelope(text);
            case "get_unreset_errors":
                bool en = (string)body["param"]?["language"] == "en";
                return Controller.Envelope(robot.Alarms.Select(c => new { code = Hex(c), level = Table[c].Level, description = en ? Table[c].En : Table[c].Cn }));
            case "get_most_serious_alarm_code":
                long top = robot.Alarms.OrderByDescending(c => Table[c].Level).FirstOrDefault();
                return Controller.Envelope(new { code = Hex(top) });
            case "reset_all_errors":
                robot.Alarms.Clear();
                return Controller.Envelope("ok");
            default:
                return Controller.Envelope("unknown cmd " + cmd, 1001);
        }
    }
}
