/*
 * Three RPC calls to the motion controller: read the third axis's horizontal mounting angle, read
 * the payload identification state, and start payload identification with a weight and an angle.
 * Each method posts a JSON body through the shared _webClient with a five-second timeout. Each
 * checks the reply with Util.CheckRpcResponse against _controllerIP and returns a StatusCode. Any
 * exception is turned into a StatusCode of -255 carrying the exception message. No order between
 * the calls is enforced here, since each request stands alone.
 */
using System;
using System.Collections.Generic;
using Lanvilia.IR.Types;
using RestSharp;
using Newtonsoft.Json;
using Lanvilia.IR;

namespace Lanvilia.IR.Motion
{
    public partial class Motion : IMotion
    {
        public partial class PayloadExec : IPayload
        {
            /// <summary>
            /// 检查第三轴水平安装角度
            /// </summary>
            public (double, StatusCode) CheckAxisThreeHorizontal()
            {
                // Any exception thrown while sending or parsing is caught below, including one
                // from indexing a data array that is too short, and is reported with -255 as the
                // value.
                try
                {
                    var request = new RestRequest("/rpc/motion_control/axisThreeHorizontal", Method.Post)
                    {
                        Timeout = TimeSpan.FromSeconds(5)
                    };


                    // An empty dictionary serializes to {}, so the RPC carries an empty JSON
                    // object as its body.
                    Dictionary<string, object> param = new Dictionary<string, object>() { };

                    var jsonToSend = JsonConvert.SerializeObject(param);

                    request.AddParameter("application/json", jsonToSend, ParameterType.RequestBody);

                    var response = _webClient.Execute(request);

                    var (queryStruct, res) = Util.CheckRpcResponse(_controllerIP, response);


                    // On every failure path, -255 is returned as the angle together with the
                    // failing status.
                    if (res != StatusCode.OK)
                    {
                        return (-255, res);
                    }

                    var axisData = queryStruct.param.result.data.data;

                    // A reply without data is reported as ProgramNotFound rather than as a
                    // transport error.
                    if (axisData == null)
                    {
                        return (-255, StatusCode.ProgramNotFound);
                    }

                   

                    // Index 2 is the third element, so a reply of [0, 0, 1.5] yields 1.5.
                    double value = (double)axisData[2];

                    return (value, StatusCode.OK);
                }
                catch (System.Exception ex)
                {
                    return (-255, new StatusCode(-255, ex.Message));
                }

            }

            /// <summary>
            /// 获取负载辨识状态
            /// </summary>
            public (PayloadIdentifyState, StatusCode) GetPayloadIdentifyState()
            {
                try
                {
                    var request = new RestRequest("/rpc/motion_control/getPayloadIdentifyState", Method.Post)
                    {
                        Timeout = TimeSpan.FromSeconds(5)
                    };


                    Dictionary<string, object> param = new Dictionary<string, object>() { };

                    var jsonToSend = JsonConvert.SerializeObject(param);

                    request.AddParameter("application/json", jsonToSend, ParameterType.RequestBody);

                    var response = _webClient.Execute(request);

                    var (queryStruct, res) = Util.CheckRpcResponse(_controllerIP, response);


                    // Every failure, including a caught exception, returns WRONG_DATA alongside
                    // the error status.
                    if (res != StatusCode.OK)
                    {
                        return (PayloadIdentifyState.WRONG_DATA, res);
                    }

                  
                    // The nested data.data value is cast straight to PayloadIdentifyState.
                    PayloadIdentifyState st = (PayloadIdentifyState)queryStruct.param.result.data.data;

                    return (st, StatusCode.OK);
                }
                catch (System.Exception ex)
                {
                    return (PayloadIdentifyState.WRONG_DATA, new StatusCode(-255, ex.Message));
                }
            }

            /// <summary>
            /// 开始负载辨识
            /// </summary>
            public StatusCode StartPayloadIdentify(double weight,double angle)
            {
                try
                {
                    var request = new RestRequest("/rpc/motion_control/startPayloadIdentify", Method.Post)
                    {
                        Timeout = TimeSpan.FromSeconds(5)
                    };


                    // The body pairs a fixed integer 1 with the list [weight, angle], so weight
                    // 2.5 and angle 90 send [2.5, 90.0] as the second part.
                    var p1 = new Request<int>(1);

                    var p2 = new Request<List<double>>(new List<double>() { weight, angle });

                    var a = new RpcParams<Request<int>, Request<List<double>>>(p1, p2);

                    var jsonToSend = JsonConvert.SerializeObject(a);

                    request.AddParameter("application/json", jsonToSend, ParameterType.RequestBody);

                    var response = _webClient.Execute(request);

                    var (queryStruct, res) = Util.CheckRpcResponse(_controllerIP, response);

                    // Only the status is used and the parsed reply is discarded. OK therefore
                    // means the controller accepted the request; the identification state can be
                    // read afterwards with GetPayloadIdentifyState.
                    if (res != StatusCode.OK)
                    {
                        return res;
                    }

                    return  StatusCode.OK;
                }
                catch (System.Exception ex)
                {
                    return new StatusCode(-255, ex.Message);
                }
            }

        }
    }

}
