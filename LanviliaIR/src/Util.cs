/*
 * Helpers for slicing arrays, building random strings and checking controller RPC replies;
 * CheckRpcResponse rejects a reply in stages, then maps any nonzero device code to a StatusCode
 * through the alarm service.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Linq;

namespace Lanvilia.IR
{
    public static class Util
    {
        public static T[] SubArray<T>(T[] data, int index)
        {
            // An index equal to Length gives an empty array; a larger index makes length negative
            // and the allocation throws.
            int length = data.Length - index;
            // 创建子数组
            T[] result = new T[length];
            // 将从指定索引开始复制到结果数组中
            Array.Copy(data, index, result, 0, length);
            return result;
        }

        public static string GenerateRandomString(int length, Random random)
        {
            string str = "ABCDEFGHIJK��LMNOPQRSTUVWXYZ abcdefghi\u05FFjklmnopqrstuvwxyz-0123456789";
            // Each position draws a character independently from str, so characters may repeat.
            return new string(Enumerable.Repeat(str, length).Select(s => s[random.Next(s.Length)]).ToArray());
        }

        public static (dynamic Value, StatusCode StatusCode) CheckRpcResponse(string controllerIP, RestResponse response)
        {
            if (response == null) return (null, StatusCode.WrongDataFormat);
            if (!response.IsSuccessful) return (null, new(-255, response.ErrorMessage));

            if (string.IsNullOrWhiteSpace(response.Content)) return (null, StatusCode.WrongDataFormat);
            var json = JsonConvert.DeserializeObject<dynamic>(response.Content);
            // A missing statusCode counts as 0, which fails the 1000 check.
            var status_code = (int)(json?.statusCode ?? 0);
            var msg = (string)json?.param.result?.ToString();
            if (status_code != 1000) return (null, new(-255, msg));

            // The code comes from error_code.data if present, otherwise a nonzero
            // header.error_code, otherwise data.data.
            if (json.param.result.error_code != null)
            {
                msg = (string)json.param.result.error_code.data;
            }
            else if (json.param.result.header.error_code != 0)
            {
                msg = (string)json.param.result.header.error_code;
            }
            else
            {
                msg = (string)json.param.result.data.data;
            }
            long code = long.Parse(msg);
            if (code != 0)
            {
                // The lookup uses hex, so code 4097 becomes "1001".
                string statusCodeHexStr = code.ToString("X");
                StatusCode error = StatusCode.GetStatusCodeAccordingToAlarmService(controllerIP, statusCodeHexStr);
                return (null, error);
            }
            return (json, StatusCode.OK);
        }
    }
}
