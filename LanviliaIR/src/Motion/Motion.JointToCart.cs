/*
 * Converts a joint-space pose into a Cartesian pose by posting a JSON RPC to the controller's
 * axis-group service. The returned position, posture flags and turn counts are copied into a new
 * MotionPose. A non-OK RPC status or any exception returns a null pose with a status code.
 */
using System;
using System.Collections.Generic;
using Lanvilia.IR.ProgramPoses;
using Lanvilia.IR.Types;
using Newtonsoft.Json;
using RestSharp;

namespace Lanvilia.IR.Motion
{
	/// <summary>
	/// 运动控制类.
	/// </summary>
	public partial class Motion : IMotion
	{
		/// <summary>
		/// 关节坐标转笛卡尔坐标.
		/// </summary>
		/// <param name="pose"> 关节坐标.</param>
		public (MotionPose Pose, StatusCode status) ConvertJointToCart(MotionPose pose, int ufIndex = 0, int tfIndex = 0)
		{
			try
			{
				var request = new RestRequest("/rpc/motion_control/axis_group/convertJointToCart", Method.Post)
				{
					Timeout = TimeSpan.FromSeconds(5)
				};

				// The list order is the constant 1, then tool frame, then user frame, which is the
				// reverse of the parameter order.
				var data1 = new ConvertJointToCartReq.Data1
				{
					data = new List<int> { 1, tfIndex, ufIndex }
				};
				// The six joint values are padded with three zeros to nine entries.
				var data2 = new ConvertJointToCartReq.Data2
				{
					data = new List<double>
						{ pose.Joint.J1, pose.Joint.J2, pose.Joint.J3, pose.Joint.J4, pose.Joint.J5, pose.Joint.J6, 0, 0, 0 }
				};

				var requestObj = new
				{
					data1 = data1,
					data2 = data2
				};
				var strObj = JsonConvert.SerializeObject(requestObj);

				request.AddParameter("application/json", strObj, ParameterType.RequestBody);

				var response = _webClient.Execute(request);

				var (rObj, sts) = Util.CheckRpcResponse(_controllerIP, response);
				// A non-OK status returns before any response field is read.
				if (sts != StatusCode.OK)
				{
					return (null, sts);
				}

				// The input joints are kept, so the result carries both joint and Cartesian data.
				var resPose = new MotionPose
				{
					Joint = pose.Joint,
					CartData = { Posture = new Posture() },
					Pt = PoseType.Cart
				};
				resPose.CartData.Position.X = rObj.param.result.data.pose.data[0];
				resPose.CartData.Position.Y = rObj.param.result.data.pose.data[1];
				resPose.CartData.Position.Z = rObj.param.result.data.pose.data[2];
				// Response indices 3, 4 and 5 map to C, B and A in that order.
				resPose.CartData.Position.C = rObj.param.result.data.pose.data[3];
				resPose.CartData.Position.B = rObj.param.result.data.pose.data[4];
				resPose.CartData.Position.A = rObj.param.result.data.pose.data[5];

				resPose.CartData.Posture.WristFlip = rObj.param.result.data.posture.wrist_flip;
				resPose.CartData.Posture.ArmUpDown = rObj.param.result.data.posture.arm_up_down;
				resPose.CartData.Posture.ArmBackFront = rObj.param.result.data.posture.arm_back_front;
				resPose.CartData.Posture.ArmLeftRight = rObj.param.result.data.posture.arm_left_right;

				// Nine turn entries are copied. A shorter response array throws, and the catch
				// below turns that into a failure status.
				for (var i = 0; i < 9; i++)
				{
					resPose.CartData.Posture.TurnCircle[i] = rObj.param.result.data.posture.turn_cycle.data[i];
				}

				return (resPose, StatusCode.OK);
			}
			catch (Exception ex)
			{
				// Any exception, including a missing response field, becomes code -255 with the
				// exception message.
				return (null, new StatusCode(-255, ex.Message));
			}
		}
	}
}
