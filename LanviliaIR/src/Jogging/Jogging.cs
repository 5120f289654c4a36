/*
 * Drives manual jogging of axis group 1 on a robot controller through JSON-RPC posts sent with the
 * arm's shared RestClient. Move and MultiMove pick the mode. Continuous jogging starts a
 * background thread that resends one prebuilt doContinuousManualMove request every 50 ms while
 * _joggingMove stays true; Stop clears that flag and joins the thread. Stepping runs on the
 * caller: it can first push step sizes through SetStepLength, then sends a single
 * doStepManualMove. Axis numbers are signed: the magnitude picks one of nine slots in a direction
 * list, and the sign chooses code 1 for positive or 2 for negative.
 */
using Lanvilia.IR.Types;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Lanvilia.IR.Jogging
{
    class Jogging : IJogging
    {
        private string _controllerIP;
        private RestClient _webClient;
        /// <summary>
        /// Loop flag read by the continuous worker thread and cleared by Stop from the calling
        /// thread; it is the only thing that ends a continuous jog.
        /// </summary>
        private bool _joggingMove;
        /// <summary>
        /// Holds the most recently started continuous worker. It stays null until the first
        /// continuous move, and each continuous Move or MultiMove overwrites it, so Stop joins only
        /// the last one.
        /// </summary>
        private Thread _jogThread;

        /// <summary>
        /// Borrows the controller's address and REST client rather than creating its own, so every
        /// request here goes through the Arm's connection.
        /// </summary>
        public Jogging(Arm controller)
        {
            _controllerIP = controller.ControllerIP;
            _webClient = controller.WebClient;
            _joggingMove = false;
            _jogThread = null;
        }

        /// <summary>
        /// The move way will either be step or continuous, and includes ajNum, that is positive or negative number for example 1, -1, 2, -2
        /// </summary>
        /// <param name="moveMode"></param>
        /// <param name="ajNum"></param>
        /// <param name="stepLength"></param>
        /// <param name="stepAngle"></param>
        public StatusCode Move(int ajNum, MoveMode moveMode, double stepLength = 0.0f, double stepAngle = 0.0f)
        {
            _joggingMove = true;
            // Continuous mode returns OK at once; failures inside the worker are only printed to
            // the console and never reach the caller.
            if (moveMode == MoveMode.Continuous)
            {
                _jogThread = new Thread(() =>ContinuousMove(new int[] { ajNum }));
                _jogThread.Start();
            }
            else if (moveMode == MoveMode.Stepping)
            {
                // Step sizes are sent only when stepLength is positive. With the default 0 the
                // controller keeps its current step settings, and stepAngle is not sent either.
                if (stepLength > 0)
                {
                    StatusCode status = SetStepLength(stepLength, stepAngle);
                    if (status != StatusCode.OK)
                    {
                        return status;
                    }
                }
                // Stepping runs on the calling thread, and its status is returned.
                return StepMove(ajNum);
            }
            return StatusCode.OK;
        }

        /// <summary>
        /// Jogs several axes at once in continuous mode. For example, {1, -3} drives axis 1
        /// positive and axis 3 negative in the same request.
        /// </summary>
        public StatusCode MultiMove(int[] ajNums)
        {
            _joggingMove = true;
            _jogThread = new Thread(() => ContinuousMove(ajNums));
            _jogThread.Start();
            return StatusCode.OK;
        }

        private void ContinuousMove(int[] ajNums)
        {
            try
            {
                RestRequest request = new RestRequest("rpc/motion_control/axis_group/doContinuousManualMove", Method.Post) { Timeout = TimeSpan.FromSeconds(5) };
                Request<int> axis_id = new Request<int>(1);
                // Nine slots, one per axis; a 0 leaves that axis still.
                Request<List<int>> direction_list = new Request<List<int>>(new List<int>() { 0, 0, 0, 0, 0, 0, 0, 0, 0 });
                foreach (var axis in ajNums)
                {
                    // Example: ajNums {3, -5} sets index 2 to 1 and index 4 to 2, giving
                    // {0,0,1,0,2,0,0,0,0}. An axis of 0 or beyond ±9 indexes outside the list, so
                    // the throw lands in the catch below and the thread ends without sending
                    // anything.
                    if (axis > 0)
                    {
                        direction_list.data[axis - 1] = 1;
                    }
                    else
                    {
                        direction_list.data[-axis - 1] = 2;
                    }
                }
                RpcParams<Request<int>, Request<List<int>>> body = new RpcParams<Request<int>, Request<List<int>>>(axis_id, direction_list);
                string text = JsonConvert.SerializeObject(body);
                request.AddParameter("application/json", text, ParameterType.RequestBody);
                // The same request is resent about every 50 ms until Stop clears the flag; a
                // non-OK reply is printed and the loop keeps going.
                while (_joggingMove)
                {
                    RestResponse response = _webClient.Execute(request);
                    (object data, StatusCode status) = Util.CheckRpcResponse(_controllerIP, response);
                    if (status != StatusCode.OK)
                    {
                        Console.WriteLine("Continuous move failed!");
                    }
                    Thread.Sleep(50);
                }
                Console.WriteLine("Continuous move finish!");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        private StatusCode StepMove(int ajNum)
        {
            try
            {
                RestRequest request = new RestRequest("rpc/motion_control/axis_group/doStepManualMove", Method.Post) { Timeout = TimeSpan.FromSeconds(5) };
                Request<int> axis_id = new Request<int>(1);
                Request<List<int>> direction_list = new Request<List<int>>(new List<int>() { 0, 0, 0, 0, 0, 0, 0, 0, 0 });
                // Uses the same mapping as the continuous case, for one axis: ajNum -2 sets index
                // 1 to 2.
                if (ajNum > 0)
                {
                    direction_list.data[ajNum - 1] = 1;
                }
                else
                {
                    direction_list.data[-ajNum - 1] = 2;
                }
                RpcParams<Request<int>, Request<List<int>>> body = new RpcParams<Request<int>, Request<List<int>>>(axis_id, direction_list);
                string text = JsonConvert.SerializeObject(body);
                request.AddParameter("application/json", text, ParameterType.RequestBody);
                // Sent once and waited on synchronously, so Move returns only after the controller
                // answers or the 5 s timeout passes.
                RestResponse response = _webClient.Execute(request);
                (object data, StatusCode status) = Util.CheckRpcResponse(_controllerIP, response);
                if (status != StatusCode.OK)
                {
                    Console.WriteLine("Continuous move failed!");
                    return status;
                }
                Console.WriteLine("Step move finish!");
                return StatusCode.OK;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                // -255 marks a local exception, such as an out-of-range axis or a transport error,
                // and carries its message.
                return new StatusCode(-255, e.Message);
            }
        }

        /// <summary>
        /// Sends three settings in order: joint step, Cartesian position step, then orientation
        /// step. It returns the first non-OK status, so a failure leaves the later settings unsent.
        /// </summary>
        private StatusCode SetStepLength(double stepLength, double stepAngle)
        {
            try
            {
                //set joint step angle
                RestRequest request = new RestRequest("rpc/motion_control/axis_group/setJointManualStep", Method.Post) { Timeout = TimeSpan.FromSeconds(5) };
                // All nine joints get the same stepAngle, and stepAngle is reused below as the
                // orientation step.
                RpcParams<Request<int>, Request<List<double>>> body = new RpcParams<Request<int>, Request<List<double>>>(new Request<int>(1), new Request<List<double>>(new List<double> { stepAngle, stepAngle, stepAngle, stepAngle, stepAngle, stepAngle, stepAngle, stepAngle, stepAngle }));
                string text = JsonConvert.SerializeObject(body);
                request.AddParameter("application/json", text, ParameterType.RequestBody);
                RestResponse response = _webClient.Execute(request);
                (object data, StatusCode status) = Util.CheckRpcResponse(_controllerIP, response);
                if (status != StatusCode.OK)
                {
                    return status;
                }

                //set Cartesian position step length
                request = new RestRequest("rpc/motion_control/axis_group/setCartesianManualStep", Method.Post) { Timeout = TimeSpan.FromSeconds(5) };
                RpcParams<Request<int>, Request<double>> stepBody = new RpcParams<Request<int>, Request<double>>(new Request<int>(1), new Request<double>(stepLength));
                text = JsonConvert.SerializeObject(stepBody);
                request.AddParameter("application/json", text, ParameterType.RequestBody);
                response = _webClient.Execute(request);
                (data, status) = Util.CheckRpcResponse(_controllerIP, response);
                if (status != StatusCode.OK)
                {
                    return status;
                }

                //set Cartesian orientation step length
                request = new RestRequest("rpc/motion_control/axis_group/setOrientationManualStep", Method.Post) { Timeout = TimeSpan.FromSeconds(5) };
                stepBody = new RpcParams<Request<int>, Request<double>>(new Request<int>(1), new Request<double>(stepAngle));
                text = JsonConvert.SerializeObject(stepBody);
                request.AddParameter("application/json", text, ParameterType.RequestBody);
                response = _webClient.Execute(request);
                (data, status) = Util.CheckRpcResponse(_controllerIP, response);
                if (status != StatusCode.OK)
                {
                    return status;
                }
                return StatusCode.OK;
            }
            catch (Exception e)
            {
                return new StatusCode(-255, e.Message);
            }
        }

        /// <summary>
        /// Stop move
        /// </summary>
        public void Stop()
        {
            // Clearing the flag lets the worker leave its loop after its current request and
            // sleep, and Join blocks the caller until that happens. If no continuous move was ever
            // started, _jogThread is null and nothing is joined; a thread that already finished
            // returns from Join at once.
            _joggingMove = false;
            _jogThread?.Join();
        }

    }
}
