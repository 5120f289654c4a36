/*
 * Wraps the alarm HTTP service of one robot controller, which listens at the controller's IP on
 * the alarm service port: it lists active alarms, reports the most serious alarm code with its
 * description, and resets all alarms. Each method sends one synchronous request with a five-second
 * timeout and reads the JSON reply dynamically. A reply counts as success only when it is present,
 * successful and non-blank, and its statusCode is 1000. Service-reported failures return a
 * StatusCode carrying a method-specific negative code and the service's param.result text. Any
 * thrown exception becomes code -255 with the exception message.
 */
using Lanvilia.IR.Common;
using Lanvilia.IR.Types;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Collections.Generic;

namespace Lanvilia.IR.Alarm
{
    public class Alarm : IAlarm
    {
        /// <summary>
        /// Kept for building the client and for the alarm-description lookup in GetTopAlarm.
        /// </summary>
        private string _controllerIP;
        /// <summary>
        /// Shared by all three methods, with the base URL fixed at construction.
        /// </summary>
        private RestClient _webClient;

        public Alarm(Arm controller)
        {
            _controllerIP = controller.ControllerIP;
            _webClient = new RestClient($"http://{_controllerIP}:{Const.ALARM_SERVICE_PORT}");
        }

        /// <summary>
        /// 获取未复位的报警信息
        /// </summary>
        public (List<string> data, StatusCode code) GetAllActiveAlarms(LanguageType language = LanguageType.Chinese)
        {
            try
            {
                string resources = "";
                var request = new RestRequest(resources, Method.Post);
                request.Timeout = TimeSpan.FromSeconds(5);
                // Any language other than Chinese falls back to "en".
                var command = language == LanguageType.Chinese ? "cn" : "en";
                var body = new Req_GetAllActiveAlarms<string>(command);
                // Wraps the language body in a request envelope named by the "get_unreset_errors"
                // command.
                var r = new Request<string, Req_GetAllActiveAlarms<string>>("get_unreset_errors", body);
                var jsonString = JsonConvert.SerializeObject(r);
                request.AddParameter("application/json", jsonString, ParameterType.RequestBody);
                var ret = _webClient.Execute(request);

                if (!(ret is null) && ret.IsSuccessful)
                {
                    if (string.IsNullOrWhiteSpace(ret.Content))
                    {
                        return (null, StatusCode.GetAllAlarmsFailed);
                    }
                    var data = new List<string>();
                    var res = JsonConvert.DeserializeObject<dynamic>(ret.Content);
                    // A reply without statusCode reads as 0, so it is treated as a failure.
                    int code = res?.statusCode ?? 0;
                    // Computed before the status check so a failure can report the service's own
                    // text, or a fixed fallback when result is missing.
                    string message = res?.param.result?.ToString() ?? "获取所有报警信息失败";
                    if (code != 1000)
                    {
                        StatusCode status = new StatusCode(-19, message);
                        return (null, status);
                    }
                    // Each element of result must be a JSON object, because the foreach casts
                    // every item to JObject. A non-object element throws and ends in the -255
                    // branch. For example, [{"id":1},{"id":2}] yields two JSON strings, and a
                    // missing result yields an empty list with OK.
                    JArray jArray = res?.param.result;
                    if (!(jArray is null))
                    {
                        foreach (JObject jObject in jArray)
                        {
                            data.Add(jObject.ToString());
                        }
                    }
                    return (data, StatusCode.OK);
                }
                return (null, StatusCode.GetAllAlarmsFailed);
            }
            catch (Exception ex)
            {
                StatusCode status = new StatusCode(-255, ex.Message);
                return (null, status);
            }
        }

        /// <summary>
        /// 获取致命错误
        /// </summary>
        public (string data, StatusCode code) GetTopAlarm()
        {
            try
            {
                string resources = "";
                var request = new RestRequest(resources, Method.Get);
                request.Timeout = TimeSpan.FromSeconds(5);
                // Unlike the POST methods, the command travels as a "cmd" query parameter with no
                // body.
                request.AddParameter("cmd", "get_most_serious_alarm_code", ParameterType.QueryString);
                var ret = _webClient.Execute(request);

                if (!(ret is null) && ret.IsSuccessful)
                {
                    if (string.IsNullOrWhiteSpace(ret.Content))
                    {
                        // A blank reply returns an empty string, but every other failure path
                        // returns null data.
                        return ("", StatusCode.GetAlarmDescFailed);
                    }
                    var res = JsonConvert.DeserializeObject<dynamic>(ret.Content);
                    int code = res?.statusCode ?? 0;
                    if (code != 1000)
                    {
                        string message = res?.param.result?.ToString() ?? "获取最严重警报代码失败";
                        var status = new StatusCode(-17, message);
                        return (null, status);
                    }
                    else
                    {
                        // On success, param.result.code holds the alarm code as a string.
                        string message = res?.param.result.code?.ToString() ?? "获取最严重警报代码失败";
                        string data;
                        // An all-zero code means there is no current alarm, so the method returns
                        // a fixed notice with OK instead of looking up a description.
                        if (message == "0000000000000000")
                        {
                            data = "尚无最严重的警报！";
                        }
                        else
                        {
                            // The description comes from the controller's alarm service through
                            // StatusCode, using the same IP.
                            var desc = StatusCode.GetStatusCodeAccordingToAlarmService(_controllerIP, message).GetDescription();
                            // For a code C this produces "Top Error Code: C", a newline, and then
                            // the description.
                            data = "Top Error Code: " + message + "\n" + desc;
                        }

                        return (data, StatusCode.OK);
                    }
                }
                return (null, StatusCode.GetAlarmDescFailed);
            }
            catch (Exception ex)
            {
                StatusCode status = new StatusCode(-255, ex.Message);
                return (null, status);
            }
        }

        /// <summary>
        /// 重置报警
        /// </summary>
        public StatusCode ResetAlarms()
        {
            try
            {
                string resources = "";
                var request = new RestRequest(resources, Method.Post);
                request.Timeout = TimeSpan.FromSeconds(5);
                // The reset command is serialized directly, without the Request envelope used by
                // GetAllActiveAlarms.
                var body = new Req_ResetAlarms<string>("reset_all_errors");
                var jsonString = JsonConvert.SerializeObject(body);
                request.AddParameter("application/json", jsonString, ParameterType.RequestBody);
                var ret = _webClient.Execute(request);

                if (!(ret is null) && ret.IsSuccessful)
                {
                    if (string.IsNullOrWhiteSpace(ret.Content))
                    {
                        return StatusCode.ResetAlarmErrorsFailed;
                    }
                    var res = JsonConvert.DeserializeObject<dynamic>(ret.Content);
                    int code = res?.statusCode ?? 0;
                    string message = res?.param.result?.ToString() ?? "获取所有报警信息失败";
                    if (code != 1000)
                    {
                        // Only the numeric code matters for success; param.result is used just as
                        // the failure message.
                        return new StatusCode(-18, message);
                    }
                    return StatusCode.OK;
                }
                return StatusCode.ResetAlarmErrorsFailed;
            }
            catch (Exception ex)
            {
                return new StatusCode(-255, ex.Message);
            }
        }
    }
}
