/*
 * Motion control: joint, linear and circular moves, pose queries and joint/Cartesian conversion,
 * global speed and acceleration ratios, tool, user frame and TCS selection, DH parameters,
 * position-control and UDP feedback settings, and drag settings. Payload handling is split into
 * IPayload, which is reached through the read-only Payload property. Queries pair their value with
 * a StatusCode in a tuple, and the other calls return a StatusCode alone.
 */
using System.Collections.Generic;
using Lanvilia.IR.Types;

namespace Lanvilia.IR.Motion
{
    public interface IMotion
    {
        IPayload Payload { get; }
        /// <summary>
        /// MoveToPose takes the trajectory kind from TrajType instead of having one method per
        /// kind, and vel and acc default to 1.
        /// </summary>
        StatusCode MoveToPose(MotionPose pose, TrajType trajType, double vel = 1d, double acc = 1d);
        StatusCode MoveJoint(MotionPose pose, double vel = 1d, double acc = 1.0);
        StatusCode MoveLine(MotionPose pose, double vel = 1.0, double acc = 1);
        /// <summary>
        /// The defaults differ here: vel defaults to 100.0, while the other move methods default it
        /// to 1, so omitting vel does not give the same setting.
        /// </summary>
        StatusCode MoveCircle(MotionPose pose1, MotionPose pose2, double vel = 100.0, double acc = 1.0);
        (MotionPose, StatusCode) GetCurrentPose(PoseType pt, int ufIndex = 0, int tfIndex = 0);
        (MotionPose Pose, StatusCode status) ConvertJointToCart(MotionPose pose, int ufIndex = 0, int tfIndex = 0);
        (MotionPose, StatusCode) ConvertCartToJoint(MotionPose pose, int ufIndex = 0, int tfIndex = 0);

        /// <summary>
        /// 设置全局速度比
        /// </summary>
        /// <param name="value"> 范围:((0,1),(1,100))</param>
        /// <returns></returns>
        StatusCode SetOVC(double value);
        (double, StatusCode) GetOVC();
        StatusCode SetOAC(double value);
        (double, StatusCode) GetOAC();
        StatusCode SetTF(int value);
        (int, StatusCode) GetTF();
        StatusCode SetUF(int value);
        (int, StatusCode) GetUF();
        StatusCode SetTCS(TCSType value);
        (TCSType, StatusCode) GetTCS();
        (List<DHparam>, StatusCode) GetDHParam(int groupID);
        /// <summary>
        /// SetDHParam takes only the list, with no groupID, unlike GetDHParam.
        /// </summary>
        StatusCode SetDHParam(List<DHparam> dhParamsList);
        StatusCode EnterPositionControl();
        StatusCode ExitPositionControl();
        /// <summary>
        /// DOList defaults to null, so the feedback can be set up without one.
        /// </summary>
        StatusCode SetUDPFeedbackParams(bool flag, string ip, int interval, int feedbackType, List<int> DOList = null);
        StatusCode SetPositionTrajectoryParams(int maxTimeoutCount, int timeout, double wristElbowThreshold, double shoulderThreshold);

        /// <summary>
        /// 获取拖动设置，注意只能获取Plumper4-20，Xmate3-20和Xmate3-Pro20的一些权限
        /// </summary>
        /// <returns></returns>
        (DragStatus Value, StatusCode StatusCode) GetDragSet();

        /// <summary>
        /// 设置拖动设置，注意只能设置Plumper4-20，Xmate3-20和Xmate3-Pro20的一些权限
        /// </summary>
        /// <param name="dragStatus">枚举dragStatus(0: 失能，1: 使能)</param>
        /// <returns></returns>
        StatusCode SetDragSet(DragStatus dragStatus);
        /// <summary>
        /// EnableDrag takes a plain bool, separate from the DragStatus value used by SetDragSet.
        /// </summary>
        StatusCode EnableDrag(bool dragState);
        (List<List<double>> Value, StatusCode StatusCode) GetUserSoftLimit();

    }

    /// <summary>
    /// Identification comes in three forms: PayloadIdentify in a single call, StartPayloadIdentify
    /// with a weight and angle, and the argument-free PayloadIdentifyStart and PayloadIdentifyDone
    /// pair together with PayloadIdentifyResult.
    /// </summary>
    public interface IPayload
    {
        (PayloadInfo Value, StatusCode StatusCode) GetPayloadById(int index);
        (int, StatusCode) GetCurrentPayload();
        StatusCode SetCurrentPayload(int index);
        (Dictionary<int, string>, StatusCode) GetAllPayloadInfo();
        StatusCode AddPayload(PayloadInfo payload);
        StatusCode DeletePayload(int index);
        StatusCode UpdatePayload(PayloadInfo payload);
        (double, StatusCode) CheckAxisThreeHorizontal();
        (PayloadIdentifyState, StatusCode) GetPayloadIdentifyState();
        StatusCode StartPayloadIdentify(double weight, double angle);
        (PayloadInfo, StatusCode) PayloadIdentifyResult();
        /// <summary>
        /// Takes the same weight and angle pair as StartPayloadIdentify.
        /// </summary>
        StatusCode InterferenceCheckForPayloadIdentify(double weight, double angle);

        /// <summary>
        /// 当输入weight小于0时——对应SDK1.x版本行为：使用原有负载，开始负载辨识
        /// </summary>
        /// <param name="weight">小于0则认为采用已有负重辨识，否则和angle一起表示负重参数，</param>
        /// <param name="angle">负重参数，（0-120deg）如果weight不小于0，则该参数无效</param>
        /// <returns></returns>
        (PayloadInfo, StatusCode) PayloadIdentify(double weight = -1, double angle = 90);
        StatusCode PayloadIdentifyStart();
        StatusCode PayloadIdentifyDone();
    }
}
