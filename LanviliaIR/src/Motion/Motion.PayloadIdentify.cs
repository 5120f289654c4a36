/*
 * Drives the controller's payload identification over JSON RPC. Each request is a POST with a
 * 5-second timeout, and Util.CheckRpcResponse judges the reply. PayloadIdentify chains the steps:
 * it checks that axis 3 is within ±1 of horizontal, opens identification with
 * PayloadIdentifyStart, and runs it. It then polls the state once a second and closes with
 * PayloadIdentifyDone, and only after that reads the measured values through
 * PayloadIdentifyResult. Every method here turns a thrown exception into status code -255 carrying
 * the exception message, so callers receive errors as return values rather than exceptions.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using RestSharp;
using Lanvilia.IR.Types;

namespace Lanvilia.IR.Motion
{
    public partial class Motion : IMotion
    {
        public partial class PayloadExec : IPayload
        {
            /// <summary>
            /// Reads the identified weight, centre of mass and inertia moments from the controller,
            /// returning (null, status) when the RPC check fails.
            /// </summary>
            public (PayloadInfo, StatusCode) PayloadIdentifyResult()
            {
                try
                {
                    var request = new RestRequest("/rpc/motion_control/payloadIdentifyResult", Method.Post)
                    {
                        Timeout = TimeSpan.FromSeconds(5) //5s,request会在5s后执行超时
                    };
                    // An empty anonymous object serializes to "{}", so this request carries no
                    // parameters.
                    var task = new
                    {
                    };

                    string data = JsonConvert.SerializeObject(task);
                    request.AddParameter("application/json", data, ParameterType.RequestBody);
                    var response = _webClient.Execute(request);
                    var (res, status) = Util.CheckRpcResponse(_controllerIP, response);
                    if (status != StatusCode.OK)
                        return (null, status);

                    // The reply array is read by position: index 0 is weight, 1 to 3 are
                    // mass-centre X, Y, Z, and 4 to 6 are inertia LX, LY, LZ. If an index is
                    // missing or a value will not cast to double, an exception is thrown and ends
                    // in the -255 catch.
                    var param = res.param.result.data.data;
                    var payloadInfo = new PayloadInfo();
                    // Id is set to 1 whatever the controller returns.
                    payloadInfo.Id = 1;
                    payloadInfo.Weight = (double)param[0];
                    payloadInfo.MassCenter.X = (double)param[1];
                    payloadInfo.MassCenter.Y = (double)param[2];
                    payloadInfo.MassCenter.Z = (double)param[3];
                    payloadInfo.InertiaMoment.LX = (double)param[4];
                    payloadInfo.InertiaMoment.LY = (double)param[5];
                    payloadInfo.InertiaMoment.LZ = (double)param[6];
                    
                    return (payloadInfo, StatusCode.OK);
                }
                catch (Exception ex)
                {
                    return (null, new StatusCode(-255, ex.Message));
                }
            }
            //执行负载辨识干涉计算
            //@param weight 负载质量，带末端工具的机器人最大能抓取负载质量减去工具质量
            //@param angle 角度等于轴3旋转角度与水平方向翻滚角度的最大值
            public StatusCode InterferenceCheckForPayloadIdentify(double weight, double angle)
            {
                try
                {
                    var request = new RestRequest("/rpc/motion_control/interferenceCheckForPayloadIdentify", Method.Post)
                    {
                        Timeout = TimeSpan.FromSeconds(5) //5s,request会在5s后执行超时
                    };
                    // The list is nested under params.params, so weight 5.0 and angle 90 serialize
                    // as {"params":{"params":[5.0,90.0]}}.
                    var parameters = new List<double> { weight, angle };
                    var task = new
                    {
                        @params = new
                        {
                            @params = parameters
                        }
                    };
                    string data = JsonConvert.SerializeObject(task);
                    request.AddParameter("application/json", data, ParameterType.RequestBody);
                    var response = _webClient.Execute(request);
                    var (res, status) = Util.CheckRpcResponse(_controllerIP, response);
                    // A non-OK status from the check is passed back unchanged; otherwise the call
                    // reports OK with no further data.
                    if (status != StatusCode.OK)
                        return status;
                    return StatusCode.OK;
                }
                catch (Exception ex)
                {
                    return new StatusCode(-255, ex.Message);
                }
            }
            //执行负载辨识开始
            public StatusCode PayloadIdentifyStart()
            {
                try
                {
                    var request = new RestRequest("/rpc/motion_control/payloadIdentifyStart", Method.Post)
                    {
                        Timeout = TimeSpan.FromSeconds(5) //5s,request会在5s后执行超时
                    };
                    // PayloadIdentifyDone sends this same fixed string under params.params, so the
                    // start and end requests carry identical parameters.
                    var parameters = "13dc38aa-0d58-402b-aa64-358b98c162af";
                    var task = new
                    {
                        @params = new
                        {
                            @params = parameters
                        }
                    };
                    string data = JsonConvert.SerializeObject(task);
                    request.AddParameter("application/json", data, ParameterType.RequestBody);
                    var response = _webClient.Execute(request);
                    var (res, status) = Util.CheckRpcResponse(_controllerIP, response);
                    if (status != StatusCode.OK)
                        return status;
                    return StatusCode.OK;
                }
                catch (Exception ex)
                {
                    return new StatusCode(-255, ex.Message);
                }
            }
            //执行负载辨识结束
            public StatusCode PayloadIdentifyDone()
            {
                try
                {
                    var request = new RestRequest("/rpc/motion_control/payloadIdentifyDone", Method.Post)
                    {
                        Timeout = TimeSpan.FromSeconds(5) //5s,request会在5s后执行超时
                    };
                    // Same string as PayloadIdentifyStart sends.
                    var parameters = "13dc38aa-0d58-402b-aa64-358b98c162af";
                    var task = new
                    {
                        @params = new
                        {
                            @params = parameters
                        }
                    };
                    string data = JsonConvert.SerializeObject(task);
                    request.AddParameter("application/json", data, ParameterType.RequestBody);
                    var response = _webClient.Execute(request);
                    var (res, status) = Util.CheckRpcResponse(_controllerIP, response);
                    if (status != StatusCode.OK)
                        return status;
                    return StatusCode.OK;
                }
                catch (Exception ex)
                {
                    return new StatusCode(-255, ex.Message);
                }
            }

            /// <summary>
            /// 自动辨识负载质量属性,包括质量、质心、惯量,返回负载识别测量结果
            /// </summary>
            /// <param name="weight">负载质量，带末端工具的机器人最大能抓取负载质量减去工具质量</param>
            /// <param name="angle">负载夹角，默认值为90°</param>
            /// <returns><see cref="PayloadInfo"/>对象,<see cref="StatusCode"/>0:正常，其他值：失败</returns>
            public (PayloadInfo, StatusCode) PayloadIdentify(double weight = -1, double angle = 90)
            {
                // The default weight of -1 is passed to StartPayloadIdentify unchanged; this
                // method does not check it.
                try
                {
                    //检查轴3水平
                    var (horizontalAngle, status) = CheckAxisThreeHorizontal();
                    if (status != StatusCode.OK)
                        return (null, status);
                    // Accepts -1 to 1 inclusive. For example, 0.8 passes, while 1.2 returns -255
                    // with the angle in the message. Either way, this check runs before
                    // identification is started, so no end request is needed on this path.
                    if (horizontalAngle > 1 || horizontalAngle < -1)
                        return (null, new StatusCode(-255, $"轴3未在水平位置，当前水平角为：{horizontalAngle}"));

                    //负载辨识开始
                    status = PayloadIdentifyStart();
                    if (status != StatusCode.OK)
                        return (null, status);
                    //执行负载辨识
                    status = StartPayloadIdentify(weight, angle);
                    // From here on, each failure path calls PayloadIdentifyDone before returning.
                    // Its own status is ignored so that the caller sees the original error.
                    if (status != StatusCode.OK)
                    {
                        PayloadIdentifyDone();
                        return (null, status);
                    }

                    //查询负载辨识状态,直到负载辨识成功
                    //负载辨识异常时退出
                    while (true)
                    {
                        // The WRONG_DATA starting value is replaced on every pass by the queried
                        // state.
                        var state = PayloadIdentifyState.WRONG_DATA;
                        (state, status) = GetPayloadIdentifyState();
                        if (status != StatusCode.OK)
                        {
                            PayloadIdentifyDone();
                            return (null, status);
                        }
                        if (state == PayloadIdentifyState.PAYLOAD_IDENTIFY_SUCCESS)
                            break;
                        // Any state other than success, failed or wrong data keeps the loop
                        // running. No count or time limit applies, so the call waits for as long
                        // as the controller reports some other state.
                        if (state == PayloadIdentifyState.PAYLOAD_IDENTIFY_FAILED || state == PayloadIdentifyState.WRONG_DATA)
                        {
                            PayloadIdentifyDone();
                            return (null, new StatusCode(-255, $"负载辨识失败：{state}"));
                        }
                        // Polls once per second, blocking the calling thread between queries.
                        System.Threading.Thread.Sleep(1000);
                    }

                    //获取负载辨识结果
                    PayloadInfo info = null;
                    //结束负载辨识
                    status = PayloadIdentifyDone();
                    // The end request is sent before the result is read; if it fails, the result
                    // is never requested.
                    if (status != StatusCode.OK)
                        return (null, status);
                    (info, status) = PayloadIdentifyResult();
                    // Any failure from reading the result, including a -255 from parsing the
                    // reply, is returned with null info.
                    if (status != StatusCode.OK)
                        return (null, status);
                    return (info, StatusCode.OK);
                }
                catch (Exception ex)
                {
                    return (null, new StatusCode(-255, ex.Message));
                }
            }
        }

    }
}
