/*
 * Wraps the controller's payload RPC endpoints. Each method posts one JSON body to a fixed path
 * under /rpc/motion_control/axis_group, passes the response and the controller address to
 * Util.CheckRpcResponse, and turns the checked reply into a return value. The methods use only the
 * shared _webClient and _controllerIP fields and keep no state between calls, so they can be
 * called in any order. Failures never escape as exceptions. A non-OK status from the check is
 * passed straight back, and any exception becomes a StatusCode with code -255 and the exception
 * message.
 */
using System;
using System.Collections.Generic;
using RestSharp;
using Lanvilia.IR.Motion;
using Newtonsoft.Json;
using System.Numerics;

namespace Lanvilia.IR
{
    namespace Motion
    {
       
        public partial class Motion:IMotion
        {
            
            public partial class PayloadExec:IPayload
            {
                /// <summary>
                /// 获取当前激活负载
                /// </summary>
                /// <returns>编号ID</returns>
                public (int,StatusCode) GetCurrentPayload()
                {
                    // The whole request sits inside the try, so a failed send, a missing reply
                    // field or a bad cast all come back as a -255 status instead of throwing.
                    try
                    {
                        var req = new RestRequest("/rpc/motion_control/axis_group/getCurrentPayload", Method.Post);
                        // Each request is limited to five seconds, since the TimeSpan arguments
                        // are hours, minutes and seconds.
                        req.Timeout = new TimeSpan(0,0,5);
                        // Serializes to {"param":{"param":1}}, and the same constant 1 also leads
                        // the list sent by SetCurrentPayload.
                        var data= new {param= new {param = 1 }};
                        var jsonStr = JsonConvert.SerializeObject(data);
                        req.AddParameter("application/json", jsonStr, ParameterType.RequestBody);
                        RestResponse resp = _webClient.Execute(req);
                        (var data1, var status) = Util.CheckRpcResponse(_controllerIP, resp);
                        // The status from CheckRpcResponse decides the path, and the reply data is
                        // read only once the status is OK.
                        if(status != StatusCode.OK)
                        {
                            // -255 is the sentinel for no payload index, so callers must check the
                            // status rather than the number.
                            return (-255, status);
                        }
                        // The index is read from param.result.data.data of the checked reply; if
                        // that field is absent or not numeric, the cast throws and the catch
                        // returns -255.
                        return ((int)data1.param.result.data.data, StatusCode.OK);
                    }
                    catch (Exception ex)
                    {
                        return  (-255, new StatusCode(-255, ex.Message));
                    }
                }
                /// <summary>
                /// 设置当前激活负载
                /// </summary>
                /// <param name="index">负载编号，传入1，则激活1号负载；传入2，则激活2号负载；以此类推</param>
                /// <returns>错误信息</returns>
                public StatusCode SetCurrentPayload(int index)
                {
                    try
                    {
                        var req = new RestRequest("/rpc/motion_control/axis_group/setCurrentPayload", Method.Post);
                        req.Timeout = new TimeSpan(0, 0, 5);
                        // Sends the list [1, index], so index 2 gives {"param":{"param":[1,2]}};
                        // the index is forwarded unchecked and the controller's reply decides
                        // whether it is valid.
                        var data = new { param = new { param = new List<int> { 1,index } } };
                        var jsonStr = JsonConvert.SerializeObject(data);
                        req.AddParameter("application/json", jsonStr, ParameterType.RequestBody);
                        RestResponse resp = _webClient.Execute(req);
                        (var data1, var status) = Util.CheckRpcResponse(_controllerIP, resp);
                        // Only the status matters here, and the reply data is ignored.
                        if (status != StatusCode.OK)
                        {
                            return status;
                        }
                        return StatusCode.OK;
                    }
                    catch (Exception ex)
                    {
                        return new StatusCode(-255, ex.Message);
                    }
                }

                /// <summary>
                /// 读取负载列表
                /// </summary>
                /// <returns>负载信息列表</returns>
                public (Dictionary<int, string>, StatusCode) GetAllPayloadInfo()
                {
                    try
                    {
                        var req = new RestRequest("/rpc/motion_control/axis_group/getAllValidPayloadSummaryInfo", Method.Post);
                        req.Timeout = new TimeSpan(0, 0, 5);
                        // An empty anonymous object serializes to {}, so this request carries no
                        // arguments.
                        var data = new { };
                        var jsonStr = JsonConvert.SerializeObject(data);
                        req.AddParameter("application/json", jsonStr, ParameterType.RequestBody);
                        RestResponse resp = _webClient.Execute(req);
                        (var data1, var status) = Util.CheckRpcResponse(_controllerIP, resp);
                        if (status != StatusCode.OK)
                        {
                            return (null, status);
                        }

                        Dictionary<int, string> payloadInfos = new Dictionary<int, string>();

                        // A reply without payload_summary_info yields a null map with
                        // StatusCode.ProgramNotFound rather than an empty map.
                        if (data1.param.result.data.payload_summary_info == null) return (null, StatusCode.ProgramNotFound);
                        // Each entry maps its id to its comment text, so an item with id 3 and
                        // comment "A" becomes key 3 with value "A".
                        foreach (var item in data1.param.result.data.payload_summary_info)
                        {
                            int ID= (int)item.id;
                            string name = (string)item.comment;
                            // Dictionary.Add throws on a repeated id, so a reply listing the same
                            // id twice ends in the catch and returns null with -255 rather than a
                            // partial map.
                            payloadInfos.Add(ID, name);
                        }

                        return (payloadInfos, StatusCode.OK);
                    }
                    catch (Exception ex)
                    {
                        return (null, new StatusCode(-255, ex.Message));
                    }
                }
                /// <summary>
                /// 创建负载
                /// </summary>
                public StatusCode AddPayload(PayloadInfo payload)
                {
                    try
                    {
                        var req = new RestRequest("/rpc/motion_control/axis_group/addPayload", Method.Post);
                        req.Timeout = new TimeSpan(0, 0, 5);
                        // The body comes from PayloadInfo.ToJson and is then run through
                        // SerializeObject; a null payload throws here and is reported as -255.
                        var data = payload.ToJson();
                        var jsonStr = JsonConvert.SerializeObject(data);
                        req.AddParameter("application/json", jsonStr, ParameterType.RequestBody);
                        RestResponse resp = _webClient.Execute(req);
                        (var data1, var status) = Util.CheckRpcResponse(_controllerIP, resp);
                        if (status != StatusCode.OK)
                        {
                            // A rejected add returns the checked status unchanged, and nothing
                            // from the reply is kept.
                            return status;
                        }

                        return StatusCode.OK;
                    }
                    catch (Exception ex)
                    {
                        return new StatusCode(-255, ex.Message);
                    }

                }

                /// <summary>
                /// 删除负载
                /// </summary>
                public StatusCode DeletePayload(int index)
                {
                    try
                    {
                        var req = new RestRequest("/rpc/motion_control/axis_group/deletePayload", Method.Post);
                        req.Timeout = new TimeSpan(0, 0, 5);
                        // Unlike SetCurrentPayload, the index is sent as a bare number, giving
                        // {"param":{"param":index}}.
                        var data = new { param = new { param = index } };
                        var jsonStr = JsonConvert.SerializeObject(data);
                        req.AddParameter("application/json", jsonStr, ParameterType.RequestBody);
                        RestResponse resp = _webClient.Execute(req);
                        (var data1, var status) = Util.CheckRpcResponse(_controllerIP, resp);
                        if (status != StatusCode.OK)
                        {
                            return  status;
                        }
                        return StatusCode.OK;
                    }
                    catch (Exception ex)
                    {
                        return new StatusCode(-255, ex.Message);
                    }
                }


                /// <summary>
                /// 修改负载数据
                /// </summary>
                public StatusCode UpdatePayload(PayloadInfo payload)
                {
                    try
                    {
                        var req = new RestRequest("/rpc/motion_control/axis_group/updatePayload", Method.Post);
                        req.Timeout = new TimeSpan(0, 0, 5);
                        // Built the same way as in AddPayload with only the endpoint differing, so
                        // both requests change together if PayloadInfo.ToJson changes.
                        var data = payload.ToJson();
                        var jsonStr = JsonConvert.SerializeObject(data);

                        req.AddParameter("application/json", jsonStr, ParameterType.RequestBody);
                        RestResponse resp = _webClient.Execute(req);
                        (var data1, var status) = Util.CheckRpcResponse(_controllerIP, resp);
                        // As with the other setters, success is judged only by the checked status,
                        // and no reply data is returned to the caller.
                        if (status != StatusCode.OK)
                        {
                            return  status;
                        }

                        return StatusCode.OK;
                    }
                    catch (Exception ex)
                    {
                       return new StatusCode(-255, ex.Message);
                    }
                }
                 
            }
        }

        
    }
}
