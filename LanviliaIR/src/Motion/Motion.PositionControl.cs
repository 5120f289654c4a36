/*
 * Wraps controller RPC calls for position (trajectory) control: entering and leaving the mode,
 * setting UDP feedback and trajectory parameters, and converting a Cartesian pose to joint values.
 * Each method builds a JSON body nested under "data" keys and posts it through the shared
 * _webClient with a 5-second timeout. It then hands the response to Util.CheckRpcResponse along
 * with _controllerIP. Exceptions are caught and turned into StatusCode -255 carrying the exception
 * message, so callers get a status instead of an exception.
 */
using Lanvilia.IR;
using Lanvilia.IR.Types;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;

namespace Lanvilia.IR.Motion
{
    public partial class Motion : IMotion
    {
        #region MotionFunctions
        //进入位置模式.
        public StatusCode EnterPositionControl()
        {
            // Any exception raised while building, sending or checking the request, such as a
            // timeout, is caught below rather than thrown to the caller.
            try
            {
                var request = new RestRequest("/rpc/motion_control/axis_group/enterTrajectoryControl", Method.Post)
                {
                    Timeout = TimeSpan.FromSeconds(5)
                };

                // Nesting two anonymous objects serializes to {"data":{"data":1}}, the same body
                // shape ExitPositionControl sends.
                var parlist = new { data = 1 };
                var Calllist = new { data = parlist };
                var jsonParam = JsonConvert.SerializeObject(Calllist);

                request.AddParameter("application/json", jsonParam, ParameterType.RequestBody);

                // Execute is synchronous, so the caller can block for up to the 5-second timeout.
                RestResponse response = _webClient.Execute(request);
                // The decoded data is not used; only the status code decides the result.
                var(data, errCode) = Util.CheckRpcResponse(_controllerIP, response);
                if (errCode != StatusCode.OK)  return errCode;
                return StatusCode.OK;
            }
            catch (System.Exception ex)
            {
                return new StatusCode(-255, ex.Message);
            }
        }

        //退出位置模式.
        public StatusCode ExitPositionControl()
        {
            try
            {
                // Uses the same request body and error handling as EnterPositionControl, differing
                // only in the endpoint.
                var request = new RestRequest("/rpc/motion_control/axis_group/exitTrajectory", Method.Post)
                {
                    Timeout = TimeSpan.FromSeconds(5)
                };

                var parlist = new { data = 1 };
                var Calllist = new { data = parlist };
                var jsonParam = JsonConvert.SerializeObject(Calllist);

                request.AddParameter("application/json", jsonParam, ParameterType.RequestBody);

                RestResponse response = _webClient.Execute(request);
                var (data, errCode) = Util.CheckRpcResponse(_controllerIP, response);
                if (errCode != StatusCode.OK) return errCode;
                return StatusCode.OK;
            }
            catch (System.Exception ex)
            {
                return new StatusCode(-255, ex.Message);
            }
        }
        #endregion

        #region SETTINGS
        //URC 开启、关闭更新UCD反馈.
        public StatusCode SetUDPFeedbackParams(bool flag, string ip, int interval, int feedbackType, List<int> DOList = null)
        {
            try
            {
                // The controller receives the flag as 1 or 0 inside the text parameter, not as a
                // JSON boolean.
                int flagInt = flag ? 1 : 0;
                string doStr = "";
                if(DOList != null)
                {
                    // Each DO number is followed by one space, so a list {3,5} becomes "3 5 " with
                    // a trailing space.
                    foreach (int i in DOList)
                    {
                        doStr += $"{i} ";
                    }
                }

                // All values are packed into one space-separated string, for example flag true,
                // interval 10, feedbackType 2 and DOList {3,5} give "1 <ip> 10 2 3 5 ". A null or
                // empty list still leaves a trailing space after feedbackType.
                string param = $"{flagInt} {ip} {interval} {feedbackType} {doStr}";
                var request = new RestRequest("/rpc/motion_control/axis_group/setSubscribeJointParams", Method.Post)
                {
                    Timeout = TimeSpan.FromSeconds(5)
                };

                var parlist = new { data = param };
                var Calllist = new { data = parlist };
                var jsonParam = JsonConvert.SerializeObject(Calllist);

                request.AddParameter("application/json", jsonParam, ParameterType.RequestBody);

                RestResponse response = _webClient.Execute(request);
                var (data, errCode) = Util.CheckRpcResponse(_controllerIP, response);
                if (errCode != StatusCode.OK) return errCode;
                return StatusCode.OK;
            }
            catch (System.Exception ex)
            {
                return new StatusCode(-255, ex.Message);
            }
        }

        //URC设置轨迹规划参数.
        public StatusCode SetPositionTrajectoryParams(int maxTimeoutCount, int timeout, double wristElbowThreshold, double shoulderThreshold)
        {
            try
            {
                var request = new RestRequest("/rpc/motion_control/axis_group/setPositionTrajectoryParams", Method.Post)
                {
                    Timeout = TimeSpan.FromSeconds(5)
                };

                // The anonymous members take the parameter names, so these names become the JSON
                // keys; renaming a parameter changes what is sent.
                var parlist = new { maxTimeoutCount, timeout, wristElbowThreshold, shoulderThreshold};
                var Calllist = new { data = parlist };
                var jsonParam = JsonConvert.SerializeObject(Calllist);

                request.AddParameter("application/json", jsonParam, ParameterType.RequestBody);

                RestResponse response = _webClient.Execute(request);
                var (data, errCode) = Util.CheckRpcResponse(_controllerIP, response);
                if (errCode != StatusCode.OK) return errCode;
                return StatusCode.OK;
            }
            catch (System.Exception ex)
            {
                return new StatusCode(-255, ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Asks the controller to solve inverse kinematics for the pose's Cartesian data and
        /// returns a joint-type pose. On any failure it returns null together with a non-OK status.
        /// </summary>
        private ValueTuple<MotionPose, StatusCode> ConvertCartToJointSimple(MotionPose pose)
        {
            try
            {
                //URC 笛卡尔坐标转换为关节坐标
                var request = new RestRequest("/rpc/motion_control/axis_group/convertCartToJointSimple", Method.Post)
                {
                    Timeout = TimeSpan.FromSeconds(5)
                };
                // This fixed integer list is sent as data1 alongside the pose.
                var tempList = new { data = new List<int> {1,2,0,0} };
                // The position is sent in the order X, Y, Z, C, B, A; changing that order changes
                // the values the controller receives.
                var Calllist = new
                {
                    data1 = tempList,
                    data2 = new
                    {
                        data = new List<double>()
                        {
                            pose.CartData.Position.X,
                            pose.CartData.Position.Y,
                            pose.CartData.Position.Z,
                            pose.CartData.Position.C,
                            pose.CartData.Position.B,
                            pose.CartData.Position.A
                        }
                    }
                };
                var jsonParam = JsonConvert.SerializeObject(Calllist);

                request.AddParameter("application/json", jsonParam, ParameterType.RequestBody);

                RestResponse response = _webClient.Execute(request);
                var (data, errCode) = Util.CheckRpcResponse(_controllerIP, response);

                if (errCode != StatusCode.OK)
                {
                    return (null, errCode);
                }

                // The reply is read at param.result.data.data and expected to hold at least six
                // joint values.
                var param = data.param.result.data.data;
                // A first value of the string "NaN" signals that no solution was found, so the
                // method returns a null pose with -255 "IK failed".
                if (param[0] == "NaN")
                {
                    return (null, new StatusCode(-255, "IK failed"));
                }

                // The method fills the result of MotionPose.CopyOf rather than pose itself, sets
                // the type to Joint and writes J1 to J6 from the first six values.
                MotionPose poseTemp = MotionPose.CopyOf(pose);
                poseTemp.Pt = PoseType.Joint;
                poseTemp.Joint.J1 = (double)param[0];
                poseTemp.Joint.J2 = (double)param[1];
                poseTemp.Joint.J3 = (double)param[2];
                poseTemp.Joint.J4 = (double)param[3];
                poseTemp.Joint.J5 = (double)param[4];
                poseTemp.Joint.J6 = (double)param[5];
                return (poseTemp, StatusCode.OK);
            }
            catch (System.Exception ex)
            {
                // Exceptions, including a reply with fewer than six values, yield a null pose with
                // -255 and the exception message.
                return (null, new StatusCode(-255, ex.Message));
            }
        }
    }
}
