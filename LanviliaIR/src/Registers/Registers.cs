/*
 * Wraps one controller's register store behind synchronous JSON-RPC calls over HTTP POST, one
 * method per operation on R (double), PR (pose), MR (int) and SR (string) registers, plus
 * single-register Modbus holding and input reads and writes. Every method builds an anonymous
 * argument object, serializes it with Newtonsoft.Json into the request body, sends it with the
 * RestClient taken from the Arm, and passes the response to Util.CheckRpcResponse for a
 * StatusCode. The Write_ methods for R, PR, MR and SR first try an update and, on any non-OK code,
 * fall back to the matching Add_ method. No method throws: exceptions become a StatusCode of -255
 * carrying the exception message.
 */
using System;
using System.Collections.Generic;
using RestSharp;
using System.Net;
using Newtonsoft.Json;

namespace Lanvilia.IR.Registers
{
    /// <summary>
    /// 机器人的Teaching 数据
    /// </summary>
    public class Registers : IRegisters
    {
        /// <summary>
        /// Controller address taken once from the Arm; it is only passed to Util.CheckRpcResponse
        /// with each response and is never changed after construction.
        /// </summary>
        string _controllerIP;
        /// <summary>
        /// Client that every request in this class is sent through; requests carry relative RPC
        /// paths such as "/rpc/reg_manager/r/getReg", so the base address comes from this client.
        /// </summary>
        RestClient _webClient;

        /// <summary>
        /// Keeps no reference to the Arm itself, only the two values below, so they reflect the
        /// Arm's properties as they were at construction time.
        /// </summary>
        public Registers(Arm controller)
        {
            // Read at construction only; a later change of the Arm's ControllerIP is not seen by
            // this object.
            _controllerIP = controller.ControllerIP;
            // This object takes the client the Arm exposes rather than building its own.
            _webClient = controller.WebClient;
        }

        /// <summary>
        ///  读R寄存器值
        /// </summary>
        /// <param name="index">索引</param>
        /// <returns></returns>
        public (double value, StatusCode code) Read_R(int index)
        {
            // Reads one R register: posts the index to getReg and reads a double from
            // param.result.data.value of the checked response. The value is only meaningful when
            // the returned code is OK; on any failure it is -255, which a register could also
            // legitimately hold, so callers must test the code and not the value.
            try
            {
                string rpc = "/rpc/reg_manager/r/getReg";
                // Each call has a five-second timeout; every request in this class uses the same
                // setting.
                RestRequest request = new RestRequest(rpc, Method.Post) { Timeout = TimeSpan.FromSeconds(5) };
                var iArg = new { index };
                // The anonymous objects take their property names from the variables, so for index
                // 3 the body is {"iArg":{"index":3}}.
                var arg = new { iArg };
                string argJson = JsonConvert.SerializeObject(arg);
                request.AddParameter("application/json", argJson, ParameterType.RequestBody, true);
                RestResponse restResponse = _webClient.Execute(request);
                // The response is judged only by Util.CheckRpcResponse; any non-OK code it returns
                // ends the call here with that code.
                var (jsonParam, code) = Util.CheckRpcResponse(_controllerIP, restResponse);
                if (code != StatusCode.OK)
                {
                    // Sentinel value paired with a non-OK code; the code, not this number, tells
                    // the caller the read failed.
                    return (-255, code);
                }
                // Walks param.result.data.value in the parsed response; if that path is absent or
                // not convertible to double, the exception is caught below and reported as code
                // -255.
                double value = jsonParam.param.result.data.value;
                return (value, StatusCode.OK);
            }
            catch (Exception ex)
            {
                // Exceptions from building the request, sending it or reading the result all end
                // here, so the method never throws to its caller.
                return (-255, new StatusCode(-255, ex.Message));
            }
        }

        /// <summary>
        /// 写R寄存器值
        /// </summary>
        /// <param name="index">索引</param>
        /// <param name="value">值</param>
        /// <param name="name">名称</param>
        /// <param name="comment">注释</param>
        /// <returns></returns>
        public StatusCode Write_R(int index, double value, string name = "", string comment = "")
        {
            // Acts as an upsert: posts updateReg first and, if that returns any non-OK code, tries
            // addReg with the same arguments. A caller therefore cannot tell from the result
            // whether the register was updated or newly added.
            try
            {
                string rpc = "/rpc/reg_manager/r/updateReg";
                RestRequest request = new RestRequest(rpc, Method.Post) { Timeout = TimeSpan.FromSeconds(5) };
                // For index 2, value 1.5 and the default empty name and comment, the body is
                // {"iArg":{"index":2,"name":"","comment":"","value":1.5}}.
                var iArg = new { index, name, comment, value };
                var arg = new { iArg };
                string argJson = JsonConvert.SerializeObject(arg);
                request.AddParameter("application/json", argJson, ParameterType.RequestBody, true);
                RestResponse restResponse = _webClient.Execute(request);
                var (jsonParam, code) = Util.CheckRpcResponse(_controllerIP, restResponse);
                if (code != StatusCode.OK)
                {
                    // The update's own error code is dropped; the caller only sees Add_R's result,
                    // so a failed update followed by a failed add reports the add failure.
                    return Add_R(index, value, name, comment);
                }
                return StatusCode.OK;
            }
            catch (Exception ex)
            {
                return new StatusCode(-255, ex.Message);
            }
        }
        /// <summary>
        /// 新增R寄存器
        /// </summary>
        /// <param name="index">索引</param>
        /// <param name="value">值</param>
        /// <param name="name">名称</param>
        /// <param name="comment">注释</param>
        /// <returns></returns>
        public StatusCode Add_R(int index, double value, string name = "", string comment = "")
        {
            // Posts the same argument shape as Write_R to addReg with no update attempt first;
            // Write_R calls this as its fallback.
            try
            {
                string rpc = "/rpc/reg_manager/r/addReg";
                RestRequest request = new RestRequest(rpc, Method.Post) { Timeout = TimeSpan.FromSeconds(5) };
                var iArg = new { index, name, comment, value };
                var arg = new { iArg };
                string argJson = JsonConvert.SerializeObject(arg);
                request.AddParameter("application/json", argJson, ParameterType.RequestBody, true);
                RestResponse restResponse = _webClient.Execute(request);
                var (jsonParam, code) = Util.CheckRpcResponse(_controllerIP, restResponse);
                if (code != StatusCode.OK)
                {
                    // The code from Util.CheckRpcResponse is passed back unchanged.
                    return code;
                }
                return StatusCode.OK;
            }
            catch (Exception ex)
            {
                return new StatusCode(-255, ex.Message);
            }
        }
        /// <summary>
        /// 删除寄存
        /// </summary>
        /// <param name="index">索引</param>
        /// <returns></returns>
        public StatusCode Delete_R(int index)
        {
            // Deletes an R register by index alone; name, comment and value are not sent.
            try
            {
                string rpc = "/rpc/reg_manager/r/deleteReg";
                RestRequest request = new RestRequest(rpc, Method.Post) { Timeout = TimeSpan.FromSeconds(5) };
                var iArg = new { index };
                var arg = new { iArg };
                string argJson = JsonConvert.SerializeObject(arg);
                request.AddParameter("application/json", argJson, ParameterType.RequestBody, true);
                RestResponse restResponse = _webClient.Execute(request);
                var (jsonParam, code) = Util.CheckRpcResponse(_controllerIP, restResponse);
                if (code != StatusCode.OK)
                {
                    return code;
                }
                return StatusCode.OK;
            }
            catch (Exception ex)
            {
                return new StatusCode(-255, ex.Message);
            }
        }

        /// <summary>
        /// 读取PR寄存器，调控器上的XYZABC
        /// </summary>
        /// <param name="index">索引 从1开始</param>
        /// <returns></returns>
        public (PoseRegister, StatusCode) Read_PR(int index)
        {
            // Reads one PR register: the whole param.result object is turned back into a JSON
            // string, deserialized into PoseRegisterJson and converted to a PoseRegister. On any
            // non-OK code or exception the pose is null, so callers must check the code before
            // using it.
            try
            {
                string rpc = "/rpc/reg_manager/pr/getReg";
                RestRequest request = new RestRequest(rpc, Method.Post) { Timeout = TimeSpan.FromSeconds(5) };

                var iArg = new { index };
                var arg = new { iArg };
                string argJson = JsonConvert.SerializeObject(arg);
                request.AddParameter("application/json", argJson, ParameterType.RequestBody, true);
                RestResponse restResponse = _webClient.Execute(request);
                var (jsonParam, code) = Util.CheckRpcResponse(_controllerIP, restResponse);
                if (code != StatusCode.OK)
                {
                    return (null, code);
                }
                // Re-serializing result lets the typed deserializer below do the mapping instead
                // of reading each field through the dynamic path.
                string data = jsonParam.param.result.ToString();
                PoseRegisterJson pose = JsonConvert.DeserializeObject<PoseRegisterJson>(data);
                // The controller's JSON shape is mapped to the caller-facing PoseRegister only
                // here; Write_PR and Add_PR go the other way through pose.ToJson().
                var poseReg = PoseRegisterJson.ToPoseRegister(pose);
                return (poseReg, StatusCode.OK);
            }
            catch (Exception ex)
            {
                // A null pose alongside code -255 carrying the exception message.
                return (null, new StatusCode(-255, ex.Message));
            }
        }

        /// <summary>
        /// 写PR寄存器
        /// </summary>
        /// <param name="pose"></param>
        /// <returns></returns>
        public StatusCode Write_PR(PoseRegister pose)
        {
            // Upserts a PR register: the pose supplies its own index and fields, so unlike the
            // scalar writes no separate index argument is taken. On any non-OK code from updateReg
            // it falls back to Add_PR with the same pose.
            try
            {
                string rpc = "/rpc/reg_manager/pr/updateReg";
                RestRequest request = new RestRequest(rpc, Method.Post) { Timeout = TimeSpan.FromSeconds(5) };
                // A null pose throws here and is reported through the catch as code -255.
                PoseRegisterJson posejson = pose.ToJson();
                // PR bodies are not wrapped in iArg: the object's single property is named data
                // after the member, giving {"data":...} with whatever pose.ToJson() put in data.
                var arg = new { posejson.data };

                string argJson = JsonConvert.SerializeObject(arg);
                request.AddParameter("application/json", argJson, ParameterType.RequestBody, true);
                RestResponse restResponse = _webClient.Execute(request);
                var (jsonParam, code) = Util.CheckRpcResponse(_controllerIP, restResponse);
                if (code != StatusCode.OK)
                {
                    // Add_PR converts the pose to JSON again itself; the update's error code is
                    // not returned.
                    return Add_PR(pose);
                }
                return StatusCode.OK;
            }
            catch (Exception ex)
            {
                return new StatusCode(-255, ex.Message);
            }
        }

        /// <summary>
        /// 新增寄存器
        /// </summary>
        /// <param name="pose"></param>
        /// <returns></returns>
        public StatusCode Add_PR(PoseRegister pose)
        {
            // Posts the pose to addReg with the same {"data":...} body as Write_PR and no update
            // attempt first.
            try
            {
                string rpc = "/rpc/reg_manager/pr/addReg";
                RestRequest request = new RestRequest(rpc, Method.Post)
                { Timeout = TimeSpan.FromSeconds(5) };
                PoseRegisterJson posejson = pose.ToJson();
                var arg = new { posejson.data };

                string argJson = JsonConvert.SerializeObject(arg);
                request.AddParameter("application/json", argJson, ParameterType.RequestBody, true);
                RestResponse restResponse = _webClient.Execute(request);
                var (jsonParam, code) = Util.CheckRpcResponse(_controllerIP, restResponse);

                // Any non-OK code from the check is returned as is; the parsed response content is
                // not used on success.
                if (code != StatusCode.OK)
                {
                    return code;
                }

                return StatusCode.OK;
            }
            catch (Exception ex)
            {
                return new StatusCode(-255, ex.Message);
            }
        }

        /// <summary>
        ///  删除PR寄寄存器
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public StatusCode Delete_PR(int index)
        {
            // Deletes a PR register by index only, using the iArg body shape of the scalar
            // registers rather than the pose body used to write.
            try
            {
                string rpc = "/rpc/reg_manager/pr/deleteReg";
                RestRequest request = new RestRequest(rpc, Method.Post) { Timeout = TimeSpan.FromSeconds(5) };
                var iArg = new { index };
                var arg = new { iArg };
                string argJson = JsonConvert.SerializeObject(arg);
                request.AddParameter("application/json", argJson, ParameterType.RequestBody, true);
                RestResponse restResponse = _webClient.Execute(request);
                var (jsonParam, code) = Util.CheckRpcResponse(_controllerIP, restResponse);
                if (code != StatusCode.OK)
                {
                    return code;
                }
                return StatusCode.OK;
            }
            catch (Exception ex)
            {
                return new StatusCode(-255, ex.Message);
            }
        }
        /// <summary>
        /// 读取M寄存器
        /// </summary>
        /// <param name="index"></param>
        /// <returns>int</returns>
        public (int, StatusCode) Read_MR(int index)
        {
            // Reads one MR register the same way as Read_R but converts the result to int; -255 is
            // again only a companion to a non-OK code.
            try
            {
                string rpc = "/rpc/reg_manager/mr/getReg";
                RestRequest request = new RestRequest(rpc, Method.Post) { Timeout = TimeSpan.FromSeconds(5) };
                var iArg = new { index };
                var arg = new { iArg };
                string argJson = JsonConvert.SerializeObject(arg);
                request.AddParameter("application/json", argJson, ParameterType.RequestBody, true);
                RestResponse restResponse = _webClient.Execute(request);
                var (jsonParam, code) = Util.CheckRpcResponse(_controllerIP, restResponse);
                if (code != StatusCode.OK)
                {
                    return (-255, code);
                }
                // If the controller's value cannot be converted to int, the exception is caught
                // below and reported as -255.
                int value = jsonParam.param.result.data.value;
                return (value, StatusCode.OK);
            }
            catch (Exception ex)
            {
                return (-255, new StatusCode(-255, ex.Message));
            }

        }
        /// <summary>
        /// 写M寄存器
        /// </summary>
        /// <param name="index">索引</param>
        /// <param name="value">值</param>
        /// <param name="name">名称</param>
        /// <param name="comment">注释</param>
        /// <returns></returns>
        public StatusCode Write_MR(int index, int value, string name = "", string comment = "")
        {
            // Upserts an MR register with an int value: updateReg first, then addReg with the same
            // arguments on any non-OK code.
            try
            {
                string rpc = "/rpc/reg_manager/mr/updateReg";
                RestRequest request = new RestRequest(rpc, Method.Post) { Timeout = TimeSpan.FromSeconds(5) };
                var iArg = new { index, name, comment, value };
                var arg = new { iArg };
                string argJson = JsonConvert.SerializeObject(arg);
                request.AddParameter("application/json", argJson, ParameterType.RequestBody, true);
                RestResponse restResponse = _webClient.Execute(request);
                var (jsonParam, code) = Util.CheckRpcResponse(_controllerIP, restResponse);
                if (code != StatusCode.OK)
                {
                    // Only Add_MR's result reaches the caller, as in Write_R.
                    return Add_MR(index, value, name, comment);
                }
                return StatusCode.OK;
            }
            catch (Exception ex)
            {
                return new StatusCode(-255, ex.Message);
            }
        }
        /// <summary>
        /// 新增M寄存器
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        /// <param name="name"></param>
        /// <param name="comment"></param>
        /// <returns></returns>
        public StatusCode Add_MR(int index, int value, string name = "", string comment = "")
        {
            // Same body and flow as Add_R, sent to the mr path with an int value.
            try
            {
                string rpc = "/rpc/reg_manager/mr/addReg";
                RestRequest request = new RestRequest(rpc, Method.Post)
                { Timeout = TimeSpan.FromSeconds(5) };
                var iArg = new { index, name, comment, value };
                var arg = new { iArg };
                string argJson = JsonConvert.SerializeObject(arg);
                request.AddParameter("application/json", argJson, ParameterType.RequestBody, true);
                RestResponse restResponse = _webClient.Execute(request);
                var (jsonParam, code) = Util.CheckRpcResponse(_controllerIP, restResponse);
                if (code != StatusCode.OK)
                {
                    return code;
                }
                return StatusCode.OK;
            }
            catch (Exception ex)
            {
                return new StatusCode(-255, ex.Message);
            }
        }
        /// <summary>
        /// 删M寄存器
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public StatusCode Delete_MR(int index)
        {
            // Deletes an MR register by index; the body carries only the index.
            try
            {
                string rpc = "/rpc/reg_manager/mr/deleteReg";
                RestRequest request = new RestRequest(rpc, Method.Post)
                { Timeout = TimeSpan.FromSeconds(5) };
                var iArg = new { index };
                var arg = new { iArg };
                string argJson = JsonConvert.SerializeObject(arg);
                request.AddParameter("application/json", argJson, ParameterType.RequestBody, true);
                RestResponse restResponse = _webClient.Execute(request);
                var (jsonParam, code) = Util.CheckRpcResponse(_controllerIP, restResponse);
                if (code != StatusCode.OK)
                {
                    return code;
                }
                return StatusCode.OK;
            }
            catch (Exception ex)
            {
                return new StatusCode(-255, ex.Message);
            }
        }
        /// <summary>
        /// 读取SR寄存器
        /// </summary>
        /// <param name="index"></param>
        /// <returns>string</returns>
        public (string, StatusCode) Read_SR(int index)
        {
            // Reads one SR register as a string; on failure the string is null rather than a
            // numeric sentinel, so a null value always comes with a non-OK code from this method.
            try
            {
                string rpc = "/rpc/reg_manager/sr/getReg";
                RestRequest request = new RestRequest(rpc, Method.Post) { Timeout = TimeSpan.FromSeconds(5) };
                var iArg = new { index };
                var arg = new { iArg };
                string argJson = JsonConvert.SerializeObject(arg);
                request.AddParameter("application/json", argJson, ParameterType.RequestBody, true);
                RestResponse restResponse = _webClient.Execute(request);
                var (jsonParam, code) = Util.CheckRpcResponse(_controllerIP, restResponse);
                if (code != StatusCode.OK)
                {
                    // Callers must check the code before using the string, since null is returned
                    // here.
                    return (null, code);
                }
                // The controller's value is taken as a string; a non-string value that cannot
                // convert raises an exception that the catch turns into -255.
                string value = jsonParam.param.result.data.value;
                return (value, StatusCode.OK);
            }
            catch (Exception ex)
            {
                return (null, new StatusCode(-255, ex.Message));
            }

        }

        /// <summary>
        /// 写SR寄存器
        /// </summary>
        /// <param name="index">索引</param>
        /// <param name="value">值</param>
        /// <param name="name">名称</param>
        /// <param name="comment">注释</param>
        /// <returns></returns>
        public StatusCode Write_SR(int index, string value, string name = "", string comment = "")
        {
            // Upserts an SR register: updateReg first and, on any non-OK code, addReg with the
            // same index, value, name and comment.
            try
            {
                string rpc = "/rpc/reg_manager/sr/updateReg";
                RestRequest request = new RestRequest(rpc, Method.Post) { Timeout = TimeSpan.FromSeconds(5) };
                var iArg = new { index, name, comment, value };
                var arg = new { iArg };
                string argJson = JsonConvert.SerializeObject(arg);
                request.AddParameter("application/json", argJson, ParameterType.RequestBody, true);
                RestResponse restResponse = _webClient.Execute(request);
                var (jsonParam, code) = Util.CheckRpcResponse(_controllerIP, restResponse);
                if (code != StatusCode.OK)
                {
                    // The update's failure code is discarded and Add_SR's result returned instead.
                    return Add_SR(index, value, name, comment);
                }
                return StatusCode.OK;
            }
            catch (Exception ex)
            {
                return new StatusCode(-255, ex.Message);
            }
        }

        /// <summary>
        /// 新增SR寄存器
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        /// <param name="name"></param>
        /// <param name="comment"></param>
        /// <returns></returns>
        public StatusCode Add_SR(int index, string value, string name = "", string comment = "")
        {
            // Same flow as the other Add_ methods; the value is serialized as a JSON string.
            try
            {
                string rpc = "/rpc/reg_manager/sr/addReg";
                RestRequest request = new RestRequest(rpc, Method.Post)
                { Timeout = TimeSpan.FromSeconds(5) };
                var iArg = new { index, name, comment, value };
                var arg = new { iArg };
                string argJson = JsonConvert.SerializeObject(arg);
                request.AddParameter("application/json", argJson, ParameterType.RequestBody, true);
                RestResponse restResponse = _webClient.Execute(request);
                var (jsonParam, code) = Util.CheckRpcResponse(_controllerIP, restResponse);
                if (code != StatusCode.OK)
                {
                    return code;
                }
                return StatusCode.OK;
            }
            catch (Exception ex)
            {
                return new StatusCode(-255, ex.Message);
            }
        }

        /// <summary>
        /// 删除SR寄存器
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public StatusCode Delete_SR(int index)
        {
            // Deletes an SR register; only the index is sent.
            try
            {
                string rpc = "/rpc/reg_manager/sr/deleteReg";
                RestRequest request = new RestRequest(rpc, Method.Post)
                { Timeout = TimeSpan.FromSeconds(5) };
                var iArg = new { index };
                var arg = new { iArg };
                string argJson = JsonConvert.SerializeObject(arg);
                request.AddParameter("application/json", argJson, ParameterType.RequestBody, true);
                RestResponse restResponse = _webClient.Execute(request);
                var (jsonParam, code) = Util.CheckRpcResponse(_controllerIP, restResponse);
                if (code != StatusCode.OK)
                {
                    return code;
                }
                return StatusCode.OK;
            }
            catch (Exception ex)
            {
                return new StatusCode(-255, ex.Message);
            }
        }

        /// <summary>
        /// Read Holding register from zspace 对应程序中的mh
        /// </summary>
        /// <param name="index">index</param>
        /// <returns></returns>
        public (int value, StatusCode code) Read_MH(int index)
        {
            // Reads one Modbus holding register through readHoldingRegs rather than the register
            // manager, taking index as the offset and reading exactly one value. -255 again
            // accompanies any non-OK code, so the code must be checked first.
            try
            {
                string rpc = "/rpc/modbus/readHoldingRegs";
                RestRequest request = new RestRequest(rpc, Method.Post) { Timeout = TimeSpan.FromSeconds(5) };
                // num = 1 means one register is read starting at offset index; the other fields
                // are sent as constants.
                var iArg = new { local_byte_order = 0, src_byte_order = 0, offset = index, num = 1, timeout = -1 };
                var arg = new { iArg };
                string argJson = JsonConvert.SerializeObject(arg);
                request.AddParameter("application/json", argJson, ParameterType.RequestBody, true);
                RestResponse restResponse = _webClient.Execute(request);
                var (jsonParam, code) = Util.CheckRpcResponse(_controllerIP, restResponse);
                if (code != StatusCode.OK)
                {
                    return (-255, code);
                }
                // The result value is read as a list and only its first element is used, matching
                // the single register requested with num = 1.
                int value = jsonParam.param.result.data.value[0];
                return (value, StatusCode.OK);
            }
            catch (Exception ex)
            {
                return (-255, new StatusCode(-255, ex.Message));
            }
        }

        /// <summary>
        /// Write Holding register to zspace 对应ROS程序中mh
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public StatusCode Write_MH(int index, int value)
        {
            try
            {
                // Writes one holding register; unlike the register-manager writes there is no add
                // fallback, so a failure is returned directly.
                string rpc = "/rpc/modbus/writeHoldingRegs";
                RestRequest request = new RestRequest(rpc, Method.Post) { Timeout = TimeSpan.FromSeconds(5) };
                // The endpoint takes a list of values, so the single value is wrapped in a
                // one-element list to match num = 1.
                List<int> values = new List<int>() { value };
                // For index 10 and value 7 the body is
                // {"iArg":{"local_byte_order":0,"src_byte_order":0,"offset":10,"num":1,"timeout":-1,"values":[7]}}.
                var iArg = new { local_byte_order = 0, src_byte_order = 0, offset = index, num = 1, timeout = -1, values };
                var arg = new { iArg };
                string argJson = JsonConvert.SerializeObject(arg);
                request.AddParameter("application/json", argJson, ParameterType.RequestBody, true);
                RestResponse restResponse = _webClient.Execute(request);
                var (jsonParam, code) = Util.CheckRpcResponse(_controllerIP, restResponse);
                if (code != StatusCode.OK)
                {
                    return code;
                }
                return StatusCode.OK;
            }
            catch (Exception ex)
            {
                // Exceptions become code -255 with the message, as in every other method here.
                return new StatusCode(-255, ex.Message);
            }
        }

        /// <summary>
        /// Reads one Modbus input register through readInputRegs with the same argument shape and
        /// sentinel handling as Read_MH.
        /// </summary>
        public (int value, StatusCode code) Read_MI(int index)
        {
            try
            {
                string rpc = "/rpc/modbus/readInputRegs";
                RestRequest request = new RestRequest(rpc, Method.Post) { Timeout = TimeSpan.FromSeconds(5) };
                // Identical to Read_MH's arguments; only the RPC path differs between the two
                // reads.
                var iArg = new { local_byte_order = 0, src_byte_order = 0, offset = index, num = 1, timeout = -1 };
                var arg = new { iArg };
                string argJson = JsonConvert.SerializeObject(arg);
                request.AddParameter("application/json", argJson, ParameterType.RequestBody, true);
                RestResponse restResponse = _webClient.Execute(request);
                var (jsonParam, code) = Util.CheckRpcResponse(_controllerIP, restResponse);
                if (code != StatusCode.OK)
                {
                    return (-255, code);
                }
                // Takes the first element of the returned list, since exactly one register was
                // requested.
                int value = jsonParam.param.result.data.value[0];
                return (value, StatusCode.OK);
            }
            catch (Exception ex)
            {
                // On an exception the value is -255 and the code carries the message.
                return (-255, new StatusCode(-255, ex.Message));
            }
        }

        /// <summary>
        /// Writes one input register through writeInputRegs with the same one-element values list
        /// as Write_MH and no fallback on failure.
        /// </summary>
        public StatusCode Write_MI(int index, int value)
        {
            try
            {
                string rpc = "/rpc/modbus/writeInputRegs";
                RestRequest request = new RestRequest(rpc, Method.Post) { Timeout = TimeSpan.FromSeconds(5) };
                // Wrapped in a list because the endpoint takes values as an array even for one
                // register.
                List<int> values = new List<int>() { value };
                var iArg = new { local_byte_order = 0, src_byte_order = 0, offset = index, num = 1, timeout = -1, values };
                var arg = new { iArg };
                string argJson = JsonConvert.SerializeObject(arg);
                request.AddParameter("application/json", argJson, ParameterType.RequestBody, true);
                RestResponse restResponse = _webClient.Execute(request);
                var (jsonParam, code) = Util.CheckRpcResponse(_controllerIP, restResponse);
                if (code != StatusCode.OK)
                {
                    return code;
                }
                return StatusCode.OK;
            }
            catch (Exception ex)
            {
                // Returned instead of throwing, so callers learn of a send or serialization
                // failure only from this code.
                return new StatusCode(-255, ex.Message);
            }
        }
    }
}
