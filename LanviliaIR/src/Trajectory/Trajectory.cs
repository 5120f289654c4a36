/*
 * Runs offline trajectories on a robot controller over HTTP. Three methods post JSON to RPC
 * endpoints through the controller's shared web client: choose the trajectory file, prepare it,
 * then run it. Nothing here enforces that sequence, so callers issue the calls in turn. Two more
 * methods query a separate web service on the controller's IP and a fixed port: one converts a
 * stored CSV file into a trajectory file, and one polls that conversion. Every method catches
 * exceptions and returns them as a StatusCode of -255 carrying the exception message.
 */
using System;
using Lanvilia.IR.Common;
using Lanvilia.IR.Types;
using RestSharp;
using Newtonsoft.Json;
using System.IO;

namespace Lanvilia.IR.Trajectory
{
    public class Trajectory : ITrajectory
    {
        private string _controllerIP;
        /// <summary>
        /// Shared client owned by the Arm and used for all RPC posts; this class never creates or
        /// disposes it.
        /// </summary>
        private RestClient _webClient;
        /// <summary>
        /// Created here for the web-service port and used only by the two CSV transform calls.
        /// </summary>
        private RestClient _webServiceClient;
        public Trajectory(Arm controller)
        {
            _webServiceClient = new RestClient(string.Format("http://{0}:{1}", controller.ControllerIP, Const.CONTROLLER_WEB_SERVICE_PORT));
            _controllerIP = controller.ControllerIP;
            _webClient = controller.WebClient;
        }

        /// <summary>
        /// 设置离线轨迹文件名
        /// </summary>
        /// <param name="path">地址下载地址,存储在机器人控制器上的离线轨迹绝对路径或相对路径</param>
        /// <returns>返回设置结果</returns>
        public StatusCode SetOffLineTrajectoryFile(string path)
        {
            try
            {
                // The request gives up after five seconds; the transform requests below set no
                // timeout of their own.
                var request = new RestRequest("/rpc/motion_control/axis_group/setOfflineTrajectoryFile", Method.Post)
                {
                    Timeout = TimeSpan.FromSeconds(5)
                };

                // Serializes to {"setOfflineTrajectoryFile":{"path":"..."}}, with the RPC method
                // name as the outer key.
                var param = new
                {
                    setOfflineTrajectoryFile = new
                    {
                        path
                    }
                };

                var body = JsonConvert.SerializeObject(param);
                request.AddParameter("application/json", body, ParameterType.RequestBody);

                // Util.CheckRpcResponse judges the reply; its first element is discarded and only
                // the status is kept, so any non-OK status passes through unchanged.
                var response = _webClient.Execute(request);
                (_, StatusCode status) = Util.CheckRpcResponse(_controllerIP, response);

                if (status != StatusCode.OK)
                    return status;

                return StatusCode.OK;
            }
            catch (Exception e)
            {
                // -255 is the code this class uses for every failure it detects itself, as opposed
                // to a status reported by the RPC check.
                return new StatusCode(-255, e.Message);
            }
        }
        /// <summary>
        /// 发送离线轨迹准备命令
        /// 离线轨迹文件执行之前，执行该命令对文件进行检查和分析
        /// 机器人会首先自动移动至离线轨迹的第一个点
        /// </summary>
        /// <returns>返回离线轨迹准备结果</returns>
        public StatusCode PrepareOfflineTrajectory()
        {
            try
            {
                const string methodName = "PrepareOfflineTrajectory";

                var request = new RestRequest($"/rpc/motion_control/axis_group/{methodName}", Method.Post)
                {
                    Timeout = TimeSpan.FromSeconds(5)
                };

                // An empty anonymous object serializes to {}, so the request still carries a JSON
                // body.
                var param = new
                {
                };

                var body = JsonConvert.SerializeObject(param);
                request.AddParameter("application/json", body, ParameterType.RequestBody);

                var response = _webClient.Execute(request);
                (_, var status) = Util.CheckRpcResponse(_controllerIP, response);

                if (status != StatusCode.OK)
                    return status;

                return StatusCode.OK;
            }
            catch (Exception e)
            {
                return new StatusCode(-255, e.Message);
            }
        }
        /// <summary>
        /// 执行离线轨迹
        /// </summary>
        /// <returns>返回离线轨迹执行结果</returns>
        public StatusCode ExecuteOfflineTrajectory()
        {
            try
            {
                var request = new RestRequest("/rpc/motion_control/axis_group/moveOfflineTrajectory", Method.Post)
                {
                    Timeout = TimeSpan.FromSeconds(5)
                };

                var param = new
                {
                };

                var body = JsonConvert.SerializeObject(param);
                request.AddParameter("application/json", body, ParameterType.RequestBody);

                var response = _webClient.Execute(request);
                (_, var status) = Util.CheckRpcResponse(_controllerIP, response);

                if (status != StatusCode.OK)
                    return status;

                return StatusCode.OK;
            }
            catch (Exception e)
            {
                return new StatusCode(-255, e.Message);
            }
        }
        /// <summary>
        /// 转换csv文件到机器人轨迹文件
        ///  <param name="fileName">需要转换的csv轨迹文件名，调用该接口前需要确保机器人控制上已经存储需要转换的csv轨迹文件</param>
        ///  <returns>转换后的离线轨迹文件名称，如1699948037904.mt</returns>
        /// </summary>
        public (string, StatusCode) TransformCsvToTrajectory(string fileName)
        {
            try
            {
                // The file name is percent-escaped so that spaces or & cannot break the query
                // string; for example, "a b.csv" is sent as a%20b.csv.
                var request =
                    new RestRequest("lanvilia_sdk/transform_trajectory?file_name=" + Uri.EscapeDataString(fileName),
                        Method.Get);

                var response = _webServiceClient.Execute(request);
                // The property pattern also matches a null response. A missing or unsuccessful
                // reply returns "FAILED" as the name, while the later failures return null.
                if (response is not { IsSuccessful: true })
                {
                    return ("FAILED", new StatusCode(-255, "web服务返回信息失败"));
                }

                // The reply is deserialized without a type, so the member lookups below bind at
                // run time; a lookup on a null part throws and ends in the catch block.
                dynamic info = JsonConvert.DeserializeObject(response.Content);

                // A null reply or an absent statusCode becomes 0, which fails the check below;
                // only 1000 counts as success.
                int statusCode = info?.statusCode ?? 0;
                if (statusCode != 1000) 
                    return (null, new StatusCode(-255,
                        $"web服务返回存在错误信息，code: {statusCode}"));
                var path = (string)info.param.result;
                // Debug.WriteLine produces output only in builds that define DEBUG.
                System.Diagnostics.Debug.WriteLine(path);
                // Only the final file name is returned; for example, a result of
                // /data/traj/1699948037904.mt yields 1699948037904.mt.
                fileName = Path.GetFileName(path);

                return (fileName, StatusCode.OK);

            }
            catch (Exception e)
            {
                return (null, new StatusCode(-255, e.Message));
            }
        }
        /// <summary>
        /// 检查轨迹转换状态
        /// <param name="fileName">需要转换的csv轨迹文件名，调用该接口前需要确保机器人控制上已经存储需要转换的csv轨迹文件</param>
        /// <returns>轨迹校准状态，如果轨迹已转换，返回离线轨迹文件名称</returns>
        /// </summary>
        public (TransformState, StatusCode) CheckTransformStatus(string fileName)
        {
            try
            {
                var request =
                    new RestRequest("lanvilia_sdk/check_trajectory_transform?file_name=" +
                                    Uri.EscapeDataString(fileName), Method.Get);

                var response = _webServiceClient.Execute(request);

                if (response is not { IsSuccessful: true })
                {
                    // Transport failures report TRANSFORM_UNKNOWN together with the -255 status,
                    // so callers must check the status before trusting the state.
                    return (TransformState.TRANSFORM_UNKNOWN, new StatusCode(-255, "web服务返回信息失败"));
                }

                dynamic info = JsonConvert.DeserializeObject(response.Content);

                int statusCode = info?.statusCode ?? 0;
                if (statusCode != 1000) 
                    return (TransformState.TRANSFORM_UNKNOWN, new StatusCode(-255,
                        $"web服务返回存在错误信息，code: {statusCode}"));

                // A null or absent result becomes the raw value -1 rather than a named state;
                // otherwise the returned number is cast to TransformState.
                var state =  info?.param?.result != null?(TransformState)info.param.result: (TransformState)(-1);
                return (state, StatusCode.OK);
            }
            catch (Exception e)
            {
                return (TransformState.TRANSFORM_UNKNOWN, new StatusCode(-255, e.Message));
            }
        }
    }
}
