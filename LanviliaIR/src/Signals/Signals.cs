/*
 * Reads and writes single I/O signal bits on the controller through POST requests over the Arm's
 * shared RestClient. Both methods choose the endpoint from the SignalType name and pass the
 * response to Util.CheckRpcResponse. Any exception becomes a StatusCode of -255 carrying the
 * exception message, so neither method throws.
 */
using Lanvilia.IR.Types;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;

namespace Lanvilia.IR.Signals
{
    public class Signals : ISignals
    {
        private readonly Arm _client;
        private string _controllerIP;
        private RestClient _webClient;

        public Signals(Arm controller)
        {
            _client = controller;
            _controllerIP = controller.ControllerIP;
            _webClient = controller.WebClient;
        }

        /// <summary>
        /// Returns the bit value with OK, or -255 with the failing status. The body is
        /// {"param":{"value":index}}, and the result is read from param.result.data.data of the
        /// checked response.
        /// </summary>
        public (int, StatusCode) Read(SignalType type, int index)
        {
            try
            {
                // The enum member's name is interpolated into the URL, so renaming a SignalType
                // member changes the endpoint called.
                var req = new RestRequest($"/rpc/io_mapping/get{type}ByBit", Method.Post);
                req.Timeout = TimeSpan.FromSeconds(5);

                var body1 = new { value = index };
                var body = new { param = body1 };
                string jsonBody = JsonConvert.SerializeObject(body);
                req.AddParameter("application/json", jsonBody, ParameterType.RequestBody);

                var response = _webClient.Execute(req);
                var (data, code) = Util.CheckRpcResponse(_controllerIP, response);
                if (code != StatusCode.OK)
                {
                    return (-255, code);
                }

                int value = data.param.result.data.data;
                return (value, StatusCode.OK);
            }
            catch (System.Exception e)
            {
                return (-255, new StatusCode(-255, e.Message));
            }
        }

        public StatusCode Write(SignalType type, int index, int value)
        {
            try
            {
                var req = new RestRequest($"/rpc/io_mapping/set{type}ByBit", Method.Post);
                req.Timeout = TimeSpan.FromSeconds(5);

                // The body carries the index and the value as a two-element array, [index, value],
                // in that order.
                var body1 = new { value = new List<int> { index, value } };
                var body = new { param = body1 };
                string jsonBody = JsonConvert.SerializeObject(body);
                req.AddParameter("application/json", jsonBody, ParameterType.RequestBody);

                var response = _webClient.Execute(req);
                var (data, code) = Util.CheckRpcResponse(_controllerIP, response);
                if (code != StatusCode.OK)
                {
                    return code;
                }

                return StatusCode.OK;
            }
            catch (System.Exception e)
            {
                return new StatusCode(-255, e.Message);
            }
        }
    }
}
