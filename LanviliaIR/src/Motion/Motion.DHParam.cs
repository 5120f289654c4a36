/*
 * Reads and writes a robot group's DH parameters through the controller's JSON RPC interface. Both
 * methods post over the shared _webClient and validate each reply with Util.CheckRpcResponse
 * against _controllerIP. GetDHParam sends the group number and unpacks each returned DH_Info
 * entry's four values into a DHparam in the order d, a, alpha, offset. SetDHParam packs DHparam
 * objects back in that same order. Both methods catch exceptions and return them as status -255
 * with the exception message instead of throwing.
 */
#region Using Directives
using System.Collections.Generic;
using Lanvilia.IR.Types;
using System.Threading;
using System;
using RestSharp;
using Newtonsoft.Json;
using Lanvilia.IR.Types.DH;
#endregion

namespace Lanvilia.IR.Motion
{
    public partial class Motion : IMotion
    {
        #region DH Param
        /// <summary>
        ///  获取机器人某组的 DH 参数
        /// </summary>
        /// <param name="groupID">组别ID</param>
        /// <returns>
        /// item1: List<DHparam>
        /// item2: 返回结果
        /// </returns>
        public (List<DHparam>, StatusCode) GetDHParam(int groupID)
        {
            try
            {
                List<DHparam> dhParamsList = new List<DHparam>();

                var request = new RestRequest("/rpc/param_manager/getDH", Method.Post)
                {
                    Timeout = TimeSpan.FromSeconds(5)
                };
                var json = new { start = groupID };
                // The @ escapes the C# keyword, so the body serializes as
                // {"params":{"start":groupID}}.
                var input = new {@params = json};
                var jsonBody = JsonConvert.SerializeObject(input);
                request.AddParameter("application/json", jsonBody, ParameterType.RequestBody);

                var restResponse = _webClient.Execute(request);
                (var resultData, var checkRpcResult) = Util.CheckRpcResponse(_controllerIP, restResponse);

                // Any failed transport or RPC check returns a null list together with the status
                // from that check.
                if (checkRpcResult != StatusCode.OK)
                {
                    return (null, checkRpcResult);
                }
                int iCount = 0;
                foreach (var info in resultData.param.result.data.DH_Info)
                {
                    // Positions 0 to 3 map to d, a, alpha and offset. An entry with fewer than
                    // four values throws, and the catch turns that into -255.
                    double paramD = (double)info.param.data[0];
                    double paramA = (double)info.param.data[1];
                    double paramAlpha = (double)info.param.data[2];
                    double paramOffset = (double)info.param.data[3];

                    dhParamsList.Add(new DHparam((int)info.id, paramD, paramA, paramAlpha, paramOffset));
                    iCount++;
                }

                // A reply with fewer than seven entries is rejected even though it parsed. For
                // example, six entries give a null list with -255, while seven or more are
                // accepted.
                if (iCount < 7)
                {
                    return (null, new StatusCode(-255, "DH参数数据有误"));
                }

                return (dhParamsList, StatusCode.OK);
            }
            catch (Exception ex)
            {
                return (null, new StatusCode(-255, ex.Message));
            }
        }

        /// <summary>
        /// 设置机器人某组的 DH 参数
        /// </summary>
        /// <param name="dhParamsList">DH参数的列表</param>
        /// <returns>
        /// StatusCode: 返回结果
        /// </returns>
        public StatusCode SetDHParam(List<DHparam> dhParamsList)
        {
            try
            {
                var request = new RestRequest("/rpc/param_manager/setDH", Method.Post)
                {
                    Timeout = TimeSpan.FromSeconds(5)
                };

                List<DHInfo> dhInfos = new List<DHInfo>();

                // A null list throws and is caught. An empty list is sent as an empty DH_Info,
                // since no count check is made here.
                foreach (var dh in dhParamsList)
                {
                    DHInfo dhInfo = new DHInfo();
                    ParamData paramData = new ParamData();
                    // This order must match the indices GetDHParam reads, so that a read followed
                    // by a write keeps each value in place.
                    paramData.data = new List<double>() { dh.d, dh.a, dh.alpha, dh.offset };
                    dhInfo.id = dh.id;
                    dhInfo.param = paramData;
                    dhInfos.Add(dhInfo);
                }

                Data2 data2 = new Data2() { DH_Info = dhInfos };
                Data1 data1 = new Data1() { data = 1 };
                Types.DH.Param json = new Types.DH.Param(data1, data2);
                // The anonymous object makes the top-level JSON keys exactly data1 and data2.
                var input = new { json.data1, json.data2 };
                var jsonBodyIn = JsonConvert.SerializeObject(input);
                request.AddParameter("application/json", jsonBodyIn, ParameterType.RequestBody);

                var restResponse = _webClient.Execute(request);
                (var resultData, var checkRpcResult) = Util.CheckRpcResponse(_controllerIP, restResponse);

                // Result data from the reply is discarded, and only the status is returned.
                if (checkRpcResult != StatusCode.OK)
                {
                    return checkRpcResult;
                }

                return StatusCode.OK;
            }
            catch (Exception ex)
            {
                return new StatusCode(-255, ex.Message);
            }
        }
        #endregion
    }
}
