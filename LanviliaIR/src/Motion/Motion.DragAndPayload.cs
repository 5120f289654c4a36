/*
 * Wraps controller RPC calls for drag teaching, user soft limits and payload lookup. Each method
 * builds a POST RestRequest to a fixed path with a 5-second timeout and serializes a Request
 * wrapper as the JSON body. It sends that through the shared RestClient, then passes the response
 * and controller IP to Util.CheckRpcResponse. A non-OK status from that check is handed back
 * unchanged, with a null value where one is returned. Otherwise the method reads param.result from
 * the dynamic result, and any exception along the way becomes StatusCode -255 carrying the
 * exception message.
 */
using System;
using System.Collections.Generic;
using Newtonsoft;
using Newtonsoft.Json;
using RestSharp;

namespace Lanvilia.IR.Motion
{
    public partial class Motion : IMotion
    {
        #region 拖动示教

        /// <summary>
        /// Reads the controller's drag settings: param.result is deserialized into DragStatusJson
        /// and converted with ToDragStatus, and the value is null whenever the status is not OK.
        /// </summary>
        public (DragStatus Value, StatusCode StatusCode) GetDragSet()
        {
            try
            {
                RestRequest request = new RestRequest(@"/rpc/controller/getDragSet", Method.Post) { Timeout = TimeSpan.FromSeconds(5), };
                // No argument is passed here, unlike the setters below, which wrap their data in
                // Request<T>.
                Request param = new Request();
                string jsonobj = JsonConvert.SerializeObject(param);
                request.AddParameter("application/json", jsonobj, ParameterType.RequestBody); //AddJsonBody

                var response = _webClient.Execute(request);
                var rpcResponse = Util.CheckRpcResponse(_controllerIP, response);
                dynamic rpcResult = rpcResponse.Value;
                var state = rpcResponse.StatusCode;
                if (state != StatusCode.OK)
                {
                    return (null, state);
                }

                // The result is turned back into JSON text so Json.NET can map it onto the typed
                // DragStatusJson instead of walking the dynamic object field by field.
                string result = rpcResult.param.result.ToString();
                DragStatusJson dragStatusJson = JsonConvert.DeserializeObject<DragStatusJson>(result);
                var dragStatus = dragStatusJson.ToDragStatus();
                return (dragStatus, StatusCode.OK);
            }
            catch (Exception ex)
            {
                // Catches transport errors, run-time binding failures on the dynamic result and
                // deserialization errors alike, all reported as -255 with the message.
                return (null, new StatusCode(-255, ex.Message));
            }
        }

        /// <summary>
        /// Sends new drag settings; success is judged only by the checked status, and no result
        /// body is read.
        /// </summary>
        public StatusCode SetDragSet(DragStatus dragStatus)
        {
            try
            {
                RestRequest request = new RestRequest(@"/rpc/controller/dragSet", Method.Post)
                { Timeout = TimeSpan.FromSeconds(5) };

                // Only the data part of the JSON form is sent; a null dragStatus throws here and
                // ends in the -255 status.
                Request<DragStatusJson.Data> param = new Request<DragStatusJson.Data>(dragStatus.ToJson().data);
                string jsonobj = JsonConvert.SerializeObject(param);
                request.AddParameter("application/json", jsonobj, ParameterType.RequestBody); //AddJsonBody
                var response = _webClient.Execute(request);
                var rpcCheck = Util.CheckRpcResponse(_controllerIP, response);
                dynamic rpcResult = rpcCheck.Value;
                var state = rpcCheck.StatusCode;
                if (state != StatusCode.OK)
                {
                    return state;
                }
                return StatusCode.OK;

            }
            catch (Exception ex)
            {
                return new StatusCode(-255, ex.Message);
            }
        }

        /// <summary>
        /// Switches drag teaching on or off with the given bool and returns only the checked
        /// status.
        /// </summary>
        public StatusCode EnableDrag(bool dragState)
        {
            try
            {
                RestRequest request = new RestRequest(@"/rpc/controller/dragState", Method.Post)
                { Timeout = TimeSpan.FromSeconds(5) };

                Request<bool> param = new Request<bool>(dragState);
                // The bool is nested inside a second Request, unlike SetDragSet, which passes its
                // data object in a single Request.
                Request<Request<bool>> _param = new Request<Request<bool>>(param);
                string jsonobj = JsonConvert.SerializeObject(_param);
                request.AddParameter("application/json", jsonobj, ParameterType.RequestBody); //AddJsonBody
                var response = _webClient.Execute(request);
                var rpcCheck = Util.CheckRpcResponse(_controllerIP, response);
                dynamic rpcResult = rpcCheck.Value;
                var state = rpcCheck.StatusCode;
                if (state != StatusCode.OK)
                {
                    return state;
                }
                return StatusCode.OK;

            }
            catch (Exception ex)
            {
                return new StatusCode(-255, ex.Message);
            }
        }

        #endregion

        #region 用户软限位
        /// <summary>
        /// Returns the user soft limits as one [negative, positive] pair per entry in
        /// negative_list, or null when the status is not OK.
        /// </summary>
        public (List<List<double>> Value, StatusCode StatusCode) GetUserSoftLimit()
        {
            try
            {
                RestRequest request = new RestRequest(@"/rpc/motion_control/axis_group/getUserSoftLimitWithUnit",
                    Method.Post) { Timeout = TimeSpan.FromSeconds(5) };

                // The constant 1 is the single argument, nested in two Requests in the same way as
                // EnableDrag.
                Request<int> param = new Request<int>(1);
                Request<Request<int>> _param = new Request<Request<int>>(param);
                string jsonobj = JsonConvert.SerializeObject(_param);
                request.AddParameter("application/json", jsonobj, ParameterType.RequestBody); //AddJsonBody
                var response = _webClient.Execute(request);
                var rpcCheck = Util.CheckRpcResponse(_controllerIP, response);
                dynamic rpcResult = rpcCheck.Value;
                var state = rpcCheck.StatusCode;
                if (state != StatusCode.OK)
                {
                    return (null, state);
                }

                List<List<double>> result = new List<List<double>>();

                // i walks positive_list in step with the foreach over negative_list. For example,
                // negative_list [-3.1, -2.0] and positive_list [3.1, 2.0] give [[-3.1, 3.1],
                // [-2.0, 2.0]]. If positive_list has fewer entries, the indexing throws and the
                // caller gets -255.
                int i = 0;
                foreach (var item in rpcResult.param.result.data.negative_list)
                {
                    List<double> sub_result = new List<double>();
                    // The double cast is resolved at run time, so a value that cannot be converted
                    // raises an exception handled by the catch below.
                    sub_result.Add((double)item.data);
                    sub_result.Add((double)rpcResult.param.result.data.positive_list[i].data);

                    result.Add(sub_result);

                    i++;
                }

                return (result, StatusCode.OK);

            }
            catch (Exception ex)
            {
                return (null, new StatusCode(-255, ex.Message));
            }
        }
        #endregion

        #region 负载和热补偿
        public partial class PayloadExec : IPayload
        {
            private Motion _motion;

            /// <summary>
            /// The client and IP are copied once here, so this object keeps using the ones Motion
            /// held at construction time.
            /// </summary>
            public PayloadExec(Motion motion)
            {
                _motion = motion;
                _webClient = motion._webClient;
                _controllerIP = motion._controllerIP;
            }

            private RestClient _webClient;
            private string _controllerIP;


            /// <summary>
            /// Fetches one payload entry by index, nested in two Requests. The result is
            /// deserialized into PayloadInfoJson and converted with PayloadInfo.FromJson, and the
            /// value is null when the status is not OK.
            /// </summary>
            public (PayloadInfo Value, StatusCode StatusCode) GetPayloadById(int index)
            {
                try
                {
                    RestRequest request = new RestRequest(@"/rpc/motion_control/axis_group/getPayloadInfoById", Method.Post) { Timeout = TimeSpan.FromSeconds(5), };
                    Request<int> param = new Request<int>(index);
                    Request<Request<int>> _param = new Request<Request<int>>(param);
                    string jsonobj = JsonConvert.SerializeObject(_param);
                    request.AddParameter("application/json", jsonobj, ParameterType.RequestBody); //AddJsonBody

                    var response = _webClient.Execute(request);
                    var rpcResponse = Util.CheckRpcResponse(_controllerIP, response);
                    dynamic rpcResult = rpcResponse.Value;
                    var state = rpcResponse.StatusCode;
                    if (state != StatusCode.OK)
                    {
                        return (null, state);
                    }

                    string result = rpcResult.param.result.ToString();
                    PayloadInfoJson payload = JsonConvert.DeserializeObject<PayloadInfoJson>(result);
                    var payloadresult = PayloadInfo.FromJson(payload);
                    return (payloadresult, StatusCode.OK);

                }
                catch (Exception ex)
                {
                    return (null, new StatusCode(-255, ex.Message));
                }
            }


        }
        #endregion

    }
}
