/*
 * Drives a robot controller's motion settings through HTTP RPC calls: each method builds a POST
 * RestRequest with a five-second timeout and serializes an anonymous object as the JSON body. The
 * request goes out through the shared _webClient, and Util.CheckRpcResponse, given _controllerIP,
 * turns the reply into a parsed result and a StatusCode. Getters read the value at
 * param.result.data.data, while setters report only the status. Every exception is caught and
 * returned as StatusCode -255 carrying the exception message. ConvertCartToJoint either delegates
 * to ConvertCartToJointSimple when no posture is present or sends the position together with the
 * full posture.
 */
using Lanvilia.IR.ProgramPoses;
using Lanvilia.IR.Types;
using Newtonsoft.Json;
using RestSharp;
using System;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using static Lanvilia.IR.ProgramPoses.ConvertCartToJointReq;

namespace Lanvilia.IR.Motion
{
    public partial class Motion : IMotion
    {
        /// <summary>
        /// Convert pose CartData to JointData
        /// </summary>
        /// <param name="pose">MotionPose</param>
        /// <param name="ufIndex">user frame</param>
        /// <param name="tfIndex">tool frame</param>
        /// <returns></returns>
        public (MotionPose, StatusCode) ConvertCartToJoint(MotionPose pose, int ufIndex = 0, int tfIndex = 0)  
        {
            // Any failure inside, such as a null pose or a TurnCircle too short to index, ends in
            // the catch below rather than escaping to the caller.
            try
            {
                StatusCode resp = StatusCode.OK;
                // With no posture there is nothing to fill the posture section of the request, so
                // the simple conversion is used instead; ufIndex and tfIndex are not passed on to
                // it.
                if (pose.CartData.Posture == null)
                {
                    (pose, resp) = ConvertCartToJointSimple(pose);
                    // On failure the pose returned by the simple path is discarded, and the caller
                    // gets null with that path's status.
                    if (resp != StatusCode.OK)
                    {
                        return (null, resp);
                    }

                    return (pose, resp);
                }


                var request = new RestRequest("/rpc/motion_control/axis_group/convertCartToJoint", Method.Post);
                request.Timeout = TimeSpan.FromSeconds(5);
                // data1 is always sent as 1, the same leading value the getters send and that
                // SetTF and SetUF put first in their lists.
                ConvertCartToJointReq data = new ConvertCartToJointReq();
                data.data1 = new Data1()
                {
                    data = 1
                };
                data.data2 = new Data2()
                {
                    uf_id = new UfId() { data = ufIndex },
                    tf_id = new TfId() { data = tfIndex },
                    pose_and_posture = new PoseAndPosture()
                    {
                        pose = new Pose() { data = new List<double>() { pose.CartData.Position.X, pose.CartData.Position.Y, pose.CartData.Position.Z,
                                                                        pose.CartData.Position.C, pose.CartData.Position.B, pose.CartData.Position.A} },
                        posture = new ConvertCartToJointReq.Posture()
                        {
                            turn_cycle = new TurnCycle()
                            {
                                data = new List<int>() { pose.CartData.Posture.TurnCircle[0],pose.CartData.Posture.TurnCircle[1],pose.CartData.Posture.TurnCircle[2],
                                                         pose.CartData.Posture.TurnCircle[3],pose.CartData.Posture.TurnCircle[4],pose.CartData.Posture.TurnCircle[5],
                                                         pose.CartData.Posture.TurnCircle[6],pose.CartData.Posture.TurnCircle[7],pose.CartData.Posture.TurnCircle[8]}
                            },
                            wrist_flip = pose.CartData.Posture.WristFlip,
                            arm_up_down = pose.CartData.Posture.ArmUpDown,
                            arm_back_front = pose.CartData.Posture.ArmBackFront,
                            arm_left_right = pose.CartData.Posture.ArmLeftRight
                        }
                    }
                };
                // Wrapping only data1 and data2 keeps the body to those two keys, e.g.
                // {"data1":{"data":1},"data2":{...}}, whatever else ConvertCartToJointReq may
                // hold.
                var rpcData = new { data1 = data.data1, data2 = data.data2 };
                string json = JsonConvert.SerializeObject(rpcData);
                request.AddParameter("application/json", json, ParameterType.RequestBody);
                var response = _webClient.Execute(request);
                // CheckRpcResponse yields both the parsed result used below and the status that
                // decides whether to go on.
                var (webResult, respCode) = Util.CheckRpcResponse(_controllerIP, response);

                if (respCode != StatusCode.OK)
                {
                    return (null, respCode);
                }

                // A fresh pose receives the joint values, so the caller's input pose is not
                // overwritten by the reply.
                var jpose = new MotionPose();

                jpose.GenerateMotionPoseByWeb(webResult, PoseType.Joint);
                // The caller's CartData is assigned onto the joint pose, so the result carries
                // both the computed joint values and the Cartesian input they came from.
                jpose.CartData = pose.CartData;
                return (jpose, StatusCode.OK);
            }
            catch (Exception ex)
            {
                // -255 is the generic code for any thrown exception; the message keeps the cause.
                return (null, new StatusCode(-255, ex.Message));
            }
        }

        /// <summary>
        /// Set Overall Velocity Control
        /// </summary>
        /// <param name="value">0~100</param>
        /// <returns></returns>
        public StatusCode SetOVC(double value)
        {
            try
            {
                // The new ratio is sent as {"data":{"data":value}}, e.g. SetOVC(50) sends
                // {"data":{"data":50.0}}.
                var request = new RestRequest("/rpc/motion_control/setGlobalVelRatio", Method.Post);
                request.Timeout = TimeSpan.FromSeconds(5);
                // The documented 0~100 range is not checked here, so any value goes to the
                // controller unchanged.
                var data = new { data = value };
                var rpcData = new { data = data };
                string json = JsonConvert.SerializeObject(rpcData);
                request.AddParameter("application/json", json, ParameterType.RequestBody);
                var response = _webClient.Execute(request);
                var (webResult, respCode) = Util.CheckRpcResponse(_controllerIP, response);

                // The parsed result is not used; the status alone decides the return.
                if (respCode != StatusCode.OK)
                {
                    return respCode;
                }
                return StatusCode.OK;
            }
            catch (Exception ex)
            {
                // The same -255 convention as ConvertCartToJoint reports thrown exceptions.
                return new StatusCode(-255, ex.Message); ;
            }
        }

        /// <summary>
        /// Get Overall Velocity Control
        /// </summary>
        /// <returns></returns>
        public (double, StatusCode) GetOVC()
        {
            try
            {
                var request = new RestRequest("/rpc/motion_control/getGlobalVelRatio", Method.Post);
                request.Timeout = TimeSpan.FromSeconds(5);
                // The body carries the fixed value 1, which is all the getters send.
                var data = new { data = 1 };
                var rpcData = new { data = data };
                string json = JsonConvert.SerializeObject(rpcData);
                request.AddParameter("application/json", json, ParameterType.RequestBody);
                var response = _webClient.Execute(request);
                var (webResult, respCode) = Util.CheckRpcResponse(_controllerIP, response);

                if (respCode != StatusCode.OK)
                {
                    // -255 doubles as the failure value, so callers must check the StatusCode and
                    // not the number.
                    return (-255, respCode);
                }

                // The result is reached by dynamic member access; if the reply lacks this path,
                // the binding throws and the catch returns -255.
                double result = ((dynamic)webResult).param.result.data.data; ;

                return (result, StatusCode.OK);
            }
            catch (Exception ex)
            {
                return (-255, new StatusCode(-255, ex.Message));
            }
        }

        /// <summary>
        /// Set Overall Acceleration Control
        /// </summary>
        /// <param name="value">0~100</param>
        /// <returns></returns>
        public StatusCode SetOAC(double value)
        {
            try
            {
                // Same shape as SetOVC, but aimed at the acceleration ratio endpoint.
                var request = new RestRequest("/rpc/motion_control/setGlobalAccRatio", Method.Post);
                request.Timeout = TimeSpan.FromSeconds(5);
                var data = new { data = value };
                var rpcData = new { data = data };
                string json = JsonConvert.SerializeObject(rpcData);
                request.AddParameter("application/json", json, ParameterType.RequestBody);
                var response = _webClient.Execute(request);
                var (webResult, respCode) = Util.CheckRpcResponse(_controllerIP, response);

                if (respCode != StatusCode.OK)
                {
                    // A non-OK status from the controller is passed through unchanged.
                    return respCode;
                }
                return StatusCode.OK;
            }
            catch (Exception ex)
            {
                return new StatusCode(-255, ex.Message); ;
            }
        }

        /// <summary>
        /// Get Overall Acceleration Control
        /// </summary>
        /// <returns></returns>
        public (double, StatusCode) GetOAC()
        {
            try
            {
                // Mirrors GetOVC, but reads the acceleration ratio.
                var request = new RestRequest("/rpc/motion_control/getGlobalAccRatio", Method.Post);
                request.Timeout = TimeSpan.FromSeconds(5);
                var data = new { data = 1 };
                var rpcData = new { data = data };
                string json = JsonConvert.SerializeObject(rpcData);
                request.AddParameter("application/json", json, ParameterType.RequestBody);
                var response = _webClient.Execute(request);
                var (webResult, respCode) = Util.CheckRpcResponse(_controllerIP, response);

                if (respCode != StatusCode.OK)
                {
                    return (-255, respCode);
                }

                // Read from the same param.result.data.data path as GetOVC; a missing member or a
                // failed conversion also ends in the catch.
                double result = ((dynamic)webResult).param.result.data.data; ;

                return (result, StatusCode.OK);
            }
            catch (Exception ex)
            {
                return (-255, new StatusCode(-255, ex.Message));
            }
        }

        /// <summary>
        /// Set TF
        /// </summary>
        /// <param name="value">index</param>
        /// <returns></returns>
        public StatusCode SetTF(int value)
        {
            try
            {
                var request = new RestRequest("/rpc/motion_control/axis_group/setTool", Method.Post);
                request.Timeout = TimeSpan.FromSeconds(5);
                // The body is a two-item list with 1 first and the tool frame index second, e.g.
                // SetTF(3) sends {"data":{"data":[1,3]}}.
                var data = new { data = new List<int>() { 1, value } };
                var rpcData = new { data = data };
                string json = JsonConvert.SerializeObject(rpcData);
                request.AddParameter("application/json", json, ParameterType.RequestBody);
                var response = _webClient.Execute(request);
                var (webResult, respCode) = Util.CheckRpcResponse(_controllerIP, response);

                if (respCode != StatusCode.OK)
                {
                    // Only the status is returned; the reply's content is not inspected.
                    return respCode;
                }
                return StatusCode.OK;
            }
            catch (Exception ex)
            {
                return new StatusCode(-255, ex.Message); ;
            }
        }

        /// <summary>
        /// Get TF
        /// </summary>
        /// <returns></returns>
        public (int, StatusCode) GetTF()
        {
            try
            {
                var request = new RestRequest("/rpc/motion_control/axis_group/getTool", Method.Post);
                request.Timeout = TimeSpan.FromSeconds(5);
                // The same fixed body as the ratio getters, aimed at the tool frame endpoint.
                var data = new { data = 1 };
                var rpcData = new { data = data };
                string json = JsonConvert.SerializeObject(rpcData);
                request.AddParameter("application/json", json, ParameterType.RequestBody);
                var response = _webClient.Execute(request);
                var (webResult, respCode) = Util.CheckRpcResponse(_controllerIP, response);

                if (respCode != StatusCode.OK)
                {
                    // -255 stands in for the index on failure, so the status must be checked
                    // before using the number.
                    return (-255, respCode);
                }

                // The dynamic value is converted to int; a missing member or a failed conversion
                // throws and is reported through the catch.
                int result = ((dynamic)webResult).param.result.data.data; ;

                return (result, StatusCode.OK);
            }
            catch (Exception ex)
            {
                // Thrown exceptions give -255 both as the index and as the status code.
                return (-255, new StatusCode(-255, ex.Message));
            }
        }

        /// <summary>
        /// Set UF
        /// </summary>
        /// <param name="value">index</param>
        /// <returns></returns>
        public StatusCode SetUF(int value)
        {
            try
            {
                // Same request shape as SetTF, but aimed at the user frame endpoint.
                var request = new RestRequest("/rpc/motion_control/axis_group/setUserCoordId", Method.Post);
                request.Timeout = TimeSpan.FromSeconds(5);
                // The list again puts 1 first and the frame index second, e.g. SetUF(2) sends
                // {"data":{"data":[1,2]}}.
                var data = new { data = new List<int>() { 1, value } };
                var rpcData = new { data = data };
                string json = JsonConvert.SerializeObject(rpcData);
                request.AddParameter("application/json", json, ParameterType.RequestBody);
                var response = _webClient.Execute(request);
                var (webResult, respCode) = Util.CheckRpcResponse(_controllerIP, response);

                if (respCode != StatusCode.OK)
                {
                    // A non-OK status is returned as is; no retry is attempted.
                    return respCode;
                }
                return StatusCode.OK;
            }
            catch (Exception ex)
            {
                // Exceptions, including a failure in Execute, come back as -255 with their
                // message.
                return new StatusCode(-255, ex.Message); ;
            }
        }
    }
}
