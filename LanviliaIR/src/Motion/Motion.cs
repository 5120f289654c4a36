/*
 * Sends motion commands to a robot controller as JSON-RPC calls over HTTP with RestSharp, and
 * reads back the current pose. Each move method follows the same steps. A Cartesian target with no
 * posture is first converted to joint form with ConvertCartToJointSimple. The target is then
 * packed into a MotionInstructionWeb, the motion type is set, and vel and acc are range-checked.
 * Finally the packet is wrapped as {"params": ...} and POSTed to autoMove with a 5 s timeout, and
 * the reply is checked with Util.CheckRpcResponse. Failures come back as a StatusCode rather than
 * as exceptions, and any caught exception becomes code -255 carrying its message.
 */
using Lanvilia.IR.Types;
using Newtonsoft.Json;
using RestSharp;
using System;

namespace Lanvilia.IR.Motion
{
    /// <summary>
    /// 运动
    /// </summary>
    public partial class Motion : IMotion
    {

        #region internal

        /// <summary>
        /// Controller address, passed to Util.CheckRpcResponse alongside every response this
        /// instance checks.
        /// </summary>
        private string _controllerIP;
        /// <summary>
        /// Client taken from the Arm. Every request of this instance goes through it, and the
        /// request paths below are relative resources.
        /// </summary>
        private RestClient _webClient;
        public Motion(Arm controller)
        {
            // The IP and client are read from the Arm once. If the Arm later assigns a new
            // ControllerIP or WebClient, this instance keeps using the values it captured here.
            _controllerIP = controller.ControllerIP;
            _webClient = controller.WebClient;
        }
        #endregion

        #region 实现接口
        /// <summary>
        /// 载荷
        /// </summary>
        public IPayload Payload
        {
            // Each read creates a new PayloadExec bound to this Motion, so no payload object is
            // cached or shared between reads.
            get => new PayloadExec(this);
        }

        /// <summary>
        /// Moves to one target with the trajectory chosen by trajType. Only MOVE_JOINT and
        /// MOVE_LINE are accepted, and any other value returns -255. vel is checked against the
        /// range for the chosen type.
        /// </summary>
        public StatusCode MoveToPose(MotionPose pose, TrajType trajType, double vel = 1, double acc = 1)
        {
            try
            {
                StatusCode statusCode = null;

                //1. 笛卡尔坐标下的目标点, 需要转换为关节坐标点
                if (pose.Pt == PoseType.Cart && pose.CartData.Posture == null)
                {
                    (pose, statusCode) = ConvertCartToJointSimple(pose);
                    // Only a Cart pose whose CartData.Posture is null is converted. Cart poses
                    // that carry a posture, and Joint poses, go straight into the packet. On a
                    // failed conversion its status is returned unchanged.
                    if (statusCode != StatusCode.OK)
                    {
                        return statusCode;
                    }
                }

                //2. 设置超时时间 5s
                RestRequest request = new RestRequest("/rpc/motion_control/axis_group/autoMove", Method.Post)
                { Timeout = TimeSpan.FromSeconds(5) };

                //3. 创建数据包
                MotionInstructionWeb web = new MotionInstructionWeb();
                // Packet-building errors are returned before any vel or acc check. A bad pose is
                // therefore reported ahead of an out-of-range speed.
                statusCode = web.generateMotionInstruction(pose);
                if (statusCode != StatusCode.OK)
                {
                    return statusCode;
                }
                // The enum value is cast to int and sent as motion_type.
                web.data.motion_type = (int)trajType;
                // The vel unit depends on the trajectory. For MOVE_JOINT it must lie in 0..1, and
                // for MOVE_LINE in 1..4000, bounds inclusive. For example, vel 0.5 with MOVE_LINE
                // fails because 0.5 < 1, while the default vel of 1 passes both checks.
                if(trajType == TrajType.MOVE_JOINT)
                {
                    if (vel < 0 || vel > 1)
                    {
                        return new StatusCode(-255, "vel must in 0 to 1");
                    }
                }
                else if (trajType == TrajType.MOVE_LINE)
                {
                    if (vel < 1 || vel > 4000)
                    {
                        return new StatusCode(-255, "vel must in 1 to 4000");
                    }
                }
                else
                {
                    return new StatusCode(-255, "Unknown PoseType");
                }

                // The acc limit is the same in every move method: 1.2 passes, while 1.21 or a
                // negative value returns -255.
                if (acc < 0 || acc > 1.2)
                {
                    return new StatusCode(-255, "acc must in 0 to 1.2");
                }
                web.data.vel = vel;
                web.data.acc = acc;

                //4. 请求
                var param = new { @params = web.data };
                // The anonymous object's property is written @params because params is a C#
                // keyword. The resulting JSON body is {"params": {...packet fields...}}.
                var js = JsonConvert.SerializeObject(param);
                request.AddParameter("application/json", js, ParameterType.RequestBody);
                // Execute is synchronous and blocks the caller until the reply arrives or the 5 s
                // timeout runs out.
                var response1 = _webClient.Execute(request);
                var (res, statusCode1) = Util.CheckRpcResponse(_controllerIP, response1);
                // Only the status from the RPC check decides the result. A non-OK status is passed
                // back as is.
                if (statusCode1 != StatusCode.OK)
                {
                    return statusCode1;
                }

                return StatusCode.OK;
            }
            catch (Exception ex)
            {
                // Every step sits inside the try, including conversion and serialization. Callers
                // therefore get a -255 StatusCode instead of an exception.
                return new StatusCode(-255, ex.Message);
            }
        }

        /// <summary>
        /// Same steps as MoveToPose, but motion_type is fixed at 1 and vel must lie in 0..1, bounds
        /// inclusive.
        /// </summary>
        public StatusCode MoveJoint(MotionPose pose, double vel = 1, double acc = 1)
        {
            try
            {
                StatusCode statusCode = null;

                //1. 笛卡尔坐标下的目标点, 需要转换为关节坐标点
                if (pose.Pt == PoseType.Cart && pose.CartData.Posture == null)
                {
                    (pose, statusCode) = ConvertCartToJointSimple(pose);
                    if (statusCode != StatusCode.OK)
                    {
                        return statusCode;
                    }
                }

                //2. 设置超时时间 5s
                RestRequest request = new RestRequest("/rpc/motion_control/axis_group/autoMove", Method.Post)
                { Timeout = TimeSpan.FromSeconds(5) };

                //3. 创建数据包
                MotionInstructionWeb web = new MotionInstructionWeb();
                statusCode = web.generateMotionInstruction(pose);
                if (statusCode != StatusCode.OK)
                {
                    return statusCode;
                }

                web.data.motion_type = 1;//MoveJoint

                if (vel < 0 || vel > 1)
                {
                    return new StatusCode(-255, "vel must in 0 to 1");
                }
                if (acc < 0 || acc > 1.2)
                {
                    return new StatusCode(-255, "acc must in 0 to 1.2");
                }

                web.data.vel = vel;
                web.data.acc = acc;

                //4. 请求
                var param = new { @params = web.data };
                var js = JsonConvert.SerializeObject(param);
                request.AddParameter("application/json", js, ParameterType.RequestBody);
                var response1 = _webClient.Execute(request);
                var (res, statusCode1) = Util.CheckRpcResponse(_controllerIP, response1);
                if (statusCode1 != StatusCode.OK)
                {
                    return statusCode1;
                }

                return StatusCode.OK;
            }
            catch (Exception ex)
            {
                return new StatusCode(-255, ex.Message);
            }
        }

        /// <summary>
        /// Same steps as MoveToPose, but motion_type is fixed at 2 and vel must lie in 1..4000,
        /// bounds inclusive.
        /// </summary>
        public StatusCode MoveLine(MotionPose pose, double vel = 1, double acc = 1)
        {
            try
            {
                StatusCode statusCode = null;

                //1. 笛卡尔坐标下的目标点, 需要转换为关节坐标点
                if (pose.Pt == PoseType.Cart && pose.CartData.Posture == null)
                {
                    (pose, statusCode) = ConvertCartToJointSimple(pose);
                    if (statusCode != StatusCode.OK)
                    {
                        return statusCode;
                    }
                }

                //2. 设置超时时间 5s
                RestRequest request = new RestRequest("/rpc/motion_control/axis_group/autoMove", Method.Post)
                { Timeout = TimeSpan.FromSeconds(5) };

                //3. 创建数据包
                MotionInstructionWeb web = new MotionInstructionWeb();
                statusCode = web.generateMotionInstruction(pose);
                if (statusCode != StatusCode.OK)
                {
                    return statusCode;
                }

                web.data.motion_type = 2;//MoveLine

                if (vel < 1 || vel > 4000)
                {
                    return new StatusCode(-255, "vel must in 1 to 4000");
                }

                if (acc < 0 || acc > 1.2)
                {
                    return new StatusCode(-255, "acc must in 0 to 1.2");
                }
                web.data.vel = vel;
                web.data.acc = acc;

                //4. 请求
                var param = new { @params = web.data };
                var js = JsonConvert.SerializeObject(param);
                request.AddParameter("application/json", js, ParameterType.RequestBody);
                var response1 = _webClient.Execute(request);
                var (res, statusCode1) = Util.CheckRpcResponse(_controllerIP, response1);
                if (statusCode1 != StatusCode.OK)
                {
                    return statusCode1;
                }

                return StatusCode.OK;
            }
            catch (Exception ex)
            {
                return new StatusCode(-255, ex.Message);
            }
        }

        /// <summary>
        /// Circular move given two poses, each converted on its own if it is a Cart pose without a
        /// posture. Both go into one packet through the two-argument generateMotionInstruction,
        /// with motion_type 3. vel must lie in 1..4000 as for MoveLine.
        /// </summary>
        public StatusCode MoveCircle(MotionPose pose1, MotionPose pose2, double vel = 1, double acc = 1)
        {
            try
            {
                StatusCode statusCode = null;

                if (pose1.Pt == PoseType.Cart && pose1.CartData.Posture == null)
                {
                    (pose1, statusCode) = ConvertCartToJointSimple(pose1);
                    if (statusCode != StatusCode.OK)
                    {
                        return statusCode;
                    }
                }
                // pose2 is converted only after pose1 succeeded. A failure on pose1 returns before
                // pose2 is touched.
                if (pose2.Pt == PoseType.Cart && pose2.CartData.Posture == null)
                {
                    (pose2, statusCode) = ConvertCartToJointSimple(pose2);
                    if (statusCode != StatusCode.OK)
                    {
                        return statusCode;
                    }
                }

                RestRequest request = new RestRequest("/rpc/motion_control/axis_group/autoMove", Method.Post)
                { Timeout = TimeSpan.FromSeconds(5) };

                MotionInstructionWeb web = new MotionInstructionWeb();
                // Both poses must be in their final form here, because the packet is built from
                // the converted values.
                statusCode = web.generateMotionInstruction(pose1, pose2);
                if (statusCode != StatusCode.OK)
                {
                    return statusCode;
                }

                web.data.motion_type = 3;

                if (vel < 1 || vel > 4000)
                {
                    return new StatusCode(-255, "vel must in 1 to 4000");
                }

                if (acc < 0 || acc > 1.2)
                {
                    return new StatusCode(-255, "acc must in 0 to 1.2");
                }
                web.data.vel = vel;
                web.data.acc = acc;

                var param = new { @params = web.data };
                var js = JsonConvert.SerializeObject(param);
                request.AddParameter("application/json", js, ParameterType.RequestBody);
                var response1 = _webClient.Execute(request);
                var (res, statusCode1) = Util.CheckRpcResponse(_controllerIP, response1);
                if (statusCode1 != StatusCode.OK)
                {
                    return statusCode1;
                }

                return StatusCode.OK;
            }
            catch (Exception ex)
            {
                return new StatusCode(-255, ex.Message);
            }
        }

        /// <summary>
        /// Reads joint feedback from the controller and returns it as a joint pose or converts it
        /// to a Cartesian one. ufIndex and tfIndex matter only for the Cart case. On any failure
        /// the pose in the returned tuple is null.
        /// </summary>
        public (MotionPose, StatusCode) GetCurrentPose(PoseType pt, int ufIndex = 0, int tfIndex = 0)
        {
            try
            {
                RestRequest request = new RestRequest();
                string json = "";
                // Assigning here replaces the request created above, and this request is the only
                // one sent.
                request = new RestRequest("/rpc/motion_control/axis_group/getJointsFeedBack", Method.Post)
                { Timeout = TimeSpan.FromSeconds(5) };
                var inner = new { @params = 1 };
                // The inner object is wrapped again, so the body sent is {"params":{"params":1}}.
                var Params = new { @params = inner };
                json = JsonConvert.SerializeObject(Params);
                request.AddParameter("application/json", json, ParameterType.RequestBody);
                var response1 = _webClient.Execute(request);
                var (res, statusCode1) = Util.CheckRpcResponse(_controllerIP, response1);
                if (statusCode1 != StatusCode.OK)
                {
                    return (null, statusCode1);
                }
                var pose = new MotionPose();
                // The feedback is always parsed as a Joint pose, whatever pt asks for. Conversion
                // to Cartesian comes afterwards.
                var statusCode = pose.GenerateMotionPoseByWeb(res, PoseType.Joint);
                if (statusCode != StatusCode.OK)
                {
                    // The cast turns whatever GenerateMotionPoseByWeb returned into StatusCode,
                    // for the tuple's second item.
                    return (null, (StatusCode)statusCode);
                }
                if (pt == PoseType.Joint)
                {
                    return (pose, StatusCode.OK);
                }
                else if (pt == PoseType.Cart)
                {
                    // Returns the conversion's pose and status directly, so a conversion failure
                    // reaches the caller unchanged.
                    return ConvertJointToCart(pose, ufIndex, tfIndex);
                }
                else
                {
                    // Any pt other than Joint or Cart gets InterfaceNotImplemented, with no pose,
                    // even though the joint read itself succeeded.
                    return (null, StatusCode.InterfaceNotImplemented);
                }
            }
            catch (Exception ex)
            {
                // Exceptions become a null pose with -255 and the exception message.
                return (null, new StatusCode(-255, ex.Message));
            }
        }
        #endregion
    }
}
