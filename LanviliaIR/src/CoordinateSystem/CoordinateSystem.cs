/*
 * Wraps a robot controller's HTTP RPC interface for reading, adding, updating, deleting and
 * listing user and tool coordinate frames, and for computing a frame from sample poses. Each
 * public method picks an endpoint by CoordinateType, sends a JSON POST with a five-second timeout
 * through the controller's shared RestClient, and passes the response to CheckRpcResponse before
 * reading its dynamic result. Calculate first calls GetArmModelInfo on the RPC client, then sends
 * the poses to a separate web-service client on another port. Failures come back as a StatusCode
 * rather than as exceptions, with -255 carrying the exception message.
 */
using System;
using System.Collections.Generic;
using Lanvilia.IR.Common;
using Lanvilia.IR.Types;
using Newtonsoft.Json;
using RestSharp;
using static Lanvilia.IR.Util;

namespace Lanvilia.IR.CoordinateSystem
{
    public class CoordinateSystem : ICoordinateSystem
    {
        /// <summary>
        /// Host of the controller, used to build the web-service base URL and passed to
        /// CheckRpcResponse with every response.
        /// </summary>
        private string _controllerIP;
        /// <summary>
        /// Taken from the Arm, so this instance shares its HTTP client and base address; it carries
        /// every rpc/ request.
        /// </summary>
        private RestClient _webClient;
        /// <summary>
        /// Built here against the controller's web-service port and used only by Calculate.
        /// </summary>
        private RestClient _webServiceClient;

        public CoordinateSystem(Arm controller)
        {
            _controllerIP = controller.ControllerIP;
            _webClient = controller.WebClient;
            // The port comes from Const, so the web service is reached on the same host as the RPC
            // endpoints but through a different port.
            _webServiceClient = new RestClient("http://" + _controllerIP + ":" + Const.CONTROLLER_WEB_SERVICE_PORT);
            
        }

        /// <summary>
        /// This interface is used to get a specific coordinate of the specified type from the controller
        /// </summary>
        public (Coordinate, StatusCode) Get(CoordinateType type, int index)
        {
            try
            {
                //request url
                string url = "";
                // Any type other than UserCoordinate is sent to the tool manager endpoint.
                if (type == CoordinateType.UserCoordinate)
                {
                    url = "rpc/coordinate_manager/getUserCoordInfoById";
                }
                else
                {
                    url = "rpc/tool_manager/getToolInfoById";
                }

                //request parameters
                RestRequest request = new RestRequest(url, Method.Post) { Timeout = TimeSpan.FromSeconds(5) };
                // Nested anonymous objects serialize to {"param":{"id":index}}, the envelope these
                // RPC methods expect.
                var tempindex = new { id = index };
                var body = new { param = tempindex };
                string jsonBody = JsonConvert.SerializeObject(body);
                request.AddParameter("application/json", jsonBody, ParameterType.RequestBody);

                //request
                var response = _webClient.Execute(request);

                //check
                var (result, code) = CheckRpcResponse(_controllerIP, response);
                // A non-OK check result is returned unchanged, so callers see the controller or
                // transport error code.
                if (code != StatusCode.OK)
                {
                    return (null, code);
                }

                //deserialize
                string jsonResult = result.param.result.ToString();
                // The result node is turned back into text and deserialized into the typed
                // CoordinateJson before Coordinate.FromJson maps it.
                var json = JsonConvert.DeserializeObject<CoordinateJson>(jsonResult);

                Coordinate coordinate = Coordinate.FromJson(json);
                // A GroupId of -1 means no frame is stored at that index, so it is reported as
                // IndexOutOfRange instead of returning an empty coordinate.
                if (coordinate.GroupId == -1)
                {
                    return (null, StatusCode.IndexOutOfRange);
                }
                else
                {
                    return (coordinate, StatusCode.OK);
                }
            }
            catch (Exception e)
            {
                // Any exception, whether from the network, deserialization or a missing JSON
                // member, becomes status -255 with its message.
                return (null, new StatusCode(-255, e.Message));
            }
        }

        /// <summary>
        /// This interface is used to update a specific coordinate in the controller
        /// </summary>
        public StatusCode Update(CoordinateType type, Coordinate coordinate)
        {
            try
            {
                //request url
                string url = "";
                if (type == CoordinateType.UserCoordinate)
                {
                    url = "rpc/coordinate_manager/updateUserCoord";
                }
                else
                {
                    url = "rpc/tool_manager/updateTool";
                }

                //request parameters
                RestRequest request = new RestRequest(url, Method.Post) { Timeout = TimeSpan.FromSeconds(5) };
                // Only the data part of the coordinate's JSON form is sent, wrapped as {"param":
                // data}, so the coordinate object carries the id and every field the controller
                // writes.
                var json = coordinate.ToJson();
                var body = new { param = json.data };
                string jsonBody = JsonConvert.SerializeObject(body);
                request.AddParameter("application/json", jsonBody, ParameterType.RequestBody);

                //request
                var response = _webClient.Execute(request);

                //check
                var (result, code) = CheckRpcResponse(_controllerIP, response);
                // On success the response payload is not read; reaching OK means the controller
                // accepted the update.
                if (code != StatusCode.OK)
                {
                    return code;
                }

                return StatusCode.OK;
            }
            catch (Exception e)
            {
                return new StatusCode(-255, e.Message);
            }
        }

        public StatusCode Add(CoordinateType type, Coordinate coordinate)
        {
            try
            {
                //request url
                string url = "";
                // Add uses the same body shape as Update and differs only in the endpoint it
                // calls.
                if (type == CoordinateType.UserCoordinate)
                {
                    url = "rpc/coordinate_manager/addUserCoord";
                }
                else
                {
                    url = "rpc/tool_manager/addTool";
                }

                //request parameters
                RestRequest request = new RestRequest(url, Method.Post) { Timeout = TimeSpan.FromSeconds(5) };
                var json = coordinate.ToJson();
                var body = new { param = json.data };
                string jsonBody = JsonConvert.SerializeObject(body);
                request.AddParameter("application/json", jsonBody, ParameterType.RequestBody);

                //request
                var response = _webClient.Execute(request);

                //check
                var (result, code) = CheckRpcResponse(_controllerIP, response);
                if (code != StatusCode.OK)
                {
                    return code;
                }

                return StatusCode.OK;
            }
            catch (Exception e)
            {
                return new StatusCode(-255, e.Message);
            }
        }

        public StatusCode Delete(CoordinateType type, int index)
        {
            try
            {
                //request url
                string url = "";
                if (type == CoordinateType.UserCoordinate)
                {
                    url = "rpc/coordinate_manager/deleteUserCoord";
                }
                else
                {
                    url = "rpc/tool_manager/deleteTool";
                }

                //request parameters
                RestRequest request = new RestRequest(url, Method.Post) { Timeout = TimeSpan.FromSeconds(5) };

                // Delete sends the same {"param":{"id":index}} body as Get.
                var tempindex = new { id = index };
                var body = new { param = tempindex };
                string jsonBody = JsonConvert.SerializeObject(body);
                request.AddParameter("application/json", jsonBody, ParameterType.RequestBody);

                //request
                var response = _webClient.Execute(request);

                //check
                var (result, code) = CheckRpcResponse(_controllerIP, response);
                if (code != StatusCode.OK)
                {
                    return code;
                }

                return StatusCode.OK;
            }
            catch (Exception e)
            {
                return new StatusCode(-255, e.Message);
            }
        }

        public (List<CoordSummary>, StatusCode) GetCoordinateList(CoordinateType type)
        {
            try
            {
                //request url
                string url = "";
                if (type == CoordinateType.UserCoordinate)
                {
                    url = "rpc/coordinate_manager/getAllValidUserCoordSummaryInfo";
                }
                else
                {
                    url = "rpc/tool_manager/getAllValidToolSummaryInfo";
                }

                //request parameters
                RestRequest request = new RestRequest(url, Method.Post) { Timeout = TimeSpan.FromSeconds(5) };
                // An empty anonymous object gives {"param":{}}, because the list calls take no
                // arguments.
                var tempparam = new { };
                var body = new { param = tempparam };
                string jsonBody = JsonConvert.SerializeObject(body);
                request.AddParameter("application/json", jsonBody, ParameterType.RequestBody);

                //request
                var response = _webClient.Execute(request);

                //check
                var (result, code) = CheckRpcResponse(_controllerIP, response);
                if (code != StatusCode.OK)
                {
                    return (null, code);
                }

                // The list starts empty, so a reply that has neither summary array still gives an
                // empty list with OK rather than null.
                List<CoordSummary> coordinateList = new List<CoordSummary>();
                // User and tool replies put their summaries under different member names; both are
                // checked, so the same parsing works for either type.
                if (result.param.result.data.user_coord_summary != null)
                {
                    foreach (var item in result.param.result.data.user_coord_summary)
                    {
                        coordinateList.Add(new CoordSummary
                        {
                            Id = (int)item.id,
                            Name = item.name,
                            Comment = item.comment,
                            GroupId = (int)item.group_id
                        });
                    }
                }
                if (result.param.result.data.tool_summary_info != null)
                {
                    foreach (var item in result.param.result.data.tool_summary_info)
                    {
                        coordinateList.Add(new CoordSummary
                        {
                            Id = (int)item.id,
                            Name = item.name,
                            Comment = item.comment,
                            GroupId = (int)item.group_id
                        });
                    }
                }
                return (coordinateList, StatusCode.OK);
            }
            catch (Exception e)
            {
                return (null, new StatusCode(-255, e.Message));
            }
        }

        /// <summary>
        /// uf/tf calculation
        /// </summary>
        /// <param name="type">uf/tf</param>
        /// <param name="pose">4 or 7 elements for calculation, corresponding to Position pose.X,Y,Z,A,B,C,W, unit: mm/degree</param>
        public (Position, StatusCode) Calculate(CoordinateType type, List<Position> pose)
        {
            try
            {
                (string model_name, StatusCode code) = GetArmModelInfo();
                // The model name is needed in the request, so if it cannot be read, its error code
                // is returned and no calculation is attempted.
                if (code == StatusCode.OK)
                {
                    // Only 4 or 7 sample poses are accepted; null or any other count, such as 5,
                    // gives UnsupportedParameter before any request is sent.
                    if (pose == null || (pose.Count != 4 && pose.Count != 7))
                    {
                        return (null, StatusCode.UnsupportedParameter);
                    }

                    // Here the fallback runs the other way from the CRUD methods: only
                    // ToolCoordinate maps to "tf" and every other type becomes "uf".
                    string strtype = type == CoordinateType.ToolCoordinate ? "tf" : "uf";
                    List<double[]> positionList = new List<double[]>();
                    foreach (Position p in pose)
                    {
                        // Each pose becomes six values in the order X, Y, Z, C, B, A, with the
                        // angles changed from degrees to radians; A = 90 becomes about 1.5708 at
                        // index 5.
                        positionList.Add(new double[]{p.X, p.Y, p.Z, p.C * Math.PI / 180, p.B * Math.PI / 180, p.A * Math.PI / 180});
                    }

                    // @params escapes the C# keyword, so the body serializes with a member named
                    // "params" next to module "calculate".
                    var compute = new {module="calculate", @params= new{type = strtype, pose=positionList, model_name=model_name}};

                    RestRequest request = new RestRequest("uf_tf", Method.Post) { Timeout = TimeSpan.FromSeconds(5) };
                    request.AddJsonBody(compute);
                    // This reply does not go through CheckRpcResponse; its statusCode member is
                    // tested directly.
                    var response = _webServiceClient.Execute(request);
                    dynamic result = JsonConvert.DeserializeObject(response.Content);
                    // 1000 is the web service's success value; any other value gives a generic
                    // "Calculate error" and the reply's own details are dropped.
                    if (result.statusCode != 1000)
                    {
                        return (null, new StatusCode(-255, "Calculate error"));
                    }
                    dynamic param = result.param.result;
                    // The six returned values are read in the same X, Y, Z, C, B, A order, and
                    // radians are converted back to degrees, so about 1.5708 at index 5 becomes A
                    // = 90.
                    Position p1 = new Position{
                        X = (double)param[0],
                        Y = (double)param[1],
                        Z = (double)param[2],
                        C = (double)param[3] * 180 / Math.PI,
                        B = (double)param[4] * 180 / Math.PI,
                        A = (double)param[5] * 180 / Math.PI
                    };

                    return (p1, StatusCode.OK);
                }
                   
                return (null, code);
            }
            catch (Exception e)
            {
                return (null, new StatusCode(-255, e.Message));
            }
        }

        private (string, StatusCode) GetArmModelInfo()
        {
            try
            {
                // Unlike the other RPC calls, this request starts with a leading slash and sends a
                // bare {} body with no param wrapper.
                RestRequest request = new RestRequest("/rpc/motion_control/getAxisGroupInfoList", Method.Post) { Timeout = TimeSpan.FromSeconds(5) };
                var param = new { };
                string body = JsonConvert.SerializeObject(param);
                request.AddParameter("application/json", body, ParameterType.RequestBody);
                var response = _webClient.Execute(request);
                var (result, code) = CheckRpcResponse(_controllerIP, response);
                if (code != StatusCode.OK)
                {
                    return ("", code);
                }

                // Only the first entry of info_list is used; an empty list throws, and the catch
                // block turns that into -255.
                string name = result.param.result.data.info_list[0].model_name;
                return (name, StatusCode.OK);
            }
            catch (Exception e)
            {
                // The name is null when an exception occurs but an empty string when the RPC check
                // fails; Calculate tests only the code, so it handles both cases the same way.
                return (null, new StatusCode(-255, e.Message));
            }
        }
    }
}
