namespace Lanvilia.IR.Common
{
	/// <summary>
	/// 常量
	/// </summary>
	internal static class Const
	{
		/// <summary>
		/// These are absolute paths on the controller, not on the client machine. Each FileType
		/// maps to one of these directories, and every path ends with a slash so a file name can be
		/// appended directly.
		/// </summary>
		public const string PROGRAM_FILE_PATH = "/root/robot_data/progs/plains/";
		public const string BLOCK_FILE_PATH = "/root/robot_data/progs/blocks/";
		public const string TRAJECTORY_FILE_PATH = "/root/robot_data/progs/trajectory/";
		public const string ROBOT_TMP_PATH = "/root/robot_data/progs/robot_tmp/";
		/// <summary>
		/// These strings are the pose-space tags exchanged with the controller, so they must match
		/// its spelling exactly.
		/// </summary>
		public const string JOINT = "joint";

		public const string CART = "cart";

		public const string UNKNOWN = "unknown";
		/// <summary>
		/// The web service, the alarm service and RPC each use their own port. All three have to be
		/// reachable for the client to work fully.
		/// </summary>
		public const int CONTROLLER_WEB_SERVICE_PORT = 5606;

		public const int ALARM_SERVICE_PORT = 5607;

		public const int CONTROLLER_RPC_PORT = 5600;

		/// <summary>
		/// These identify the client build to the controller. A version mismatch can surface as
		/// INCOMPATIBLE_VERSION.
		/// </summary>
		public const string SDK_VERSION = "2.0.2.0";
		public const string SDK_HASH = "2b60d272";

		/// <summary>
		/// This points at the local machine, so the service on this port runs beside the client and
		/// not on the controller.
		/// </summary>
		public const string WEB_SERVICE_IP = "127.0.0.1";

		public const int WEB_SERVICE_PORT = 5609;

		/// <summary>
		/// This is the minimum controller software version the client is designed against. Cobot
		/// and industrial models are tracked separately.
		/// </summary>
		public const string COBOT_RECOMMEND_VERSION = "1.5.0";

		public const string IR_RECOMMEND_VERSION = "1.5.0";

	}

	/// <summary>
	/// 与PA服务通讯的方法名
	/// </summary>
	internal static class WebMethodNames
	{
		/// <summary>
		/// These are RPC routes relative to the controller service. Most start with a leading
		/// slash. The manual-move and coordinate-manager routes have none, so joining them with a
		/// base URL must handle both forms. The three alarm entries are bare method names for the
		/// alarm service, not paths.
		/// </summary>
		public const string CONTROLLER_API = "controller_rpc";
        /// <summary>
        /// 逆解
        /// </summary>
		public const string CONVERT_CART_TO_JOINT = "/rpc/motion_control/axis_group/convertCartToJoint";

        /// <summary>
        /// 正解
        /// </summary>
		public const string CONVERT_JOINT_TO_CART = "/rpc/motion_control/axis_group/convertJointToCart";
		
        /// <summary>
        ///设置全局速度比
        /// </summary>
		public const string SET_GLOBAL_VEL_RATIO = "/rpc/motion_control/setGlobalVelRatio";

        /// <summary>
        ///获取全局速度比
        /// </summary>
		public const string GET_GLOBAL_VEL_RATIO = "/rpc/motion_control/getGlobalVelRatio";

        /// <summary>
        /// 设置全局加速度比
        /// </summary>
		public const string SET_GLOBAL_ACC_RATIO = "/rpc/motion_control/setGlobalAccRatio";

        /// <summary>
        /// 获取全局加速度比
        /// </summary>
		public const string GET_GLOBAL_ACC_RATIO = "/rpc/motion_control/getGlobalAccRatio";

        /// <summary>
        /// 设置工具坐标系
        /// </summary>
		public const string SET_TOOL = "/rpc/motion_control/axis_group/setTool";

        /// <summary>
        /// 获取工具坐标系
        /// </summary>
		public const string GET_TOOL = "/rpc/motion_control/axis_group/getTool";

        /// <summary>
        /// 设置用户坐标系索引（WORLD，USER1）
        /// </summary>
		public const string SET_USERCOORD = "/rpc/motion_control/axis_group/setUserCoordId";

        /// <summary>
        /// 获取用户坐标系索引
        /// </summary>
		public const string GET_USERCOORD = "/rpc/motion_control/axis_group/getUserCoordId";

        /// <summary>
        /// 设置TCS
        /// </summary>
		public const string SET_TCS = "/rpc/motion_control/axis_group/setCoordinate";

        /// <summary>
        /// 获取TCS
        /// </summary>
		public const string GET_TCS = "/rpc/motion_control/axis_group/getCoordinate";

        /// <summary>
        /// 获取所有轴组信息
        /// </summary>
		public const string GET_AXIS_GROUP_INFO_LIST = "/rpc/motion_control/getAxisGroupInfoList";

        /// <summary>
        /// 添加实数寄存器
        /// </summary>
		public const string ADD_R_REGISTER = "/rpc/reg_manager/r/addReg";

        /// <summary>
        /// 更新实数寄存器
        /// </summary>
		public const string UPDATE_R_REGISTER = "/rpc/reg_manager/r/updateReg";

        /// <summary>
        /// 获取实数寄存器
        /// </summary>
		public const string GET_R_REGISTER = "/rpc/reg_manager/r/getReg";

        /// <summary>
        /// 删除实数寄存器
        /// </summary>
		public const string DELETE_R_REGISTER = "/rpc/reg_manager/r/deleteReg";

        /// <summary>
        /// 获取位姿寄存器
        /// </summary>
		public const string READ_POSE_REGISTER_BY_INDEX = "/rpc/reg_manager/pr/getReg";

        /// <summary>
        /// 更新位姿寄存器
        /// </summary>
		public const string UPDATE_POSE_REGISTER = "/rpc/reg_manager/pr/updateReg";

        /// <summary>
        /// 添加位姿寄存器
        /// </summary>
		public const string ADD_POSE_REGISTER = "/rpc/reg_manager/pr/addReg";

        /// <summary>
        /// 删除位姿寄存器
        /// </summary>
		public const string DELETE_POSE_REGISTER = "/rpc/reg_manager/pr/deleteReg";

        /// <summary>
        ///读取Modbus保持寄存器
        /// </summary>
		public const string READ_HOLDINGREGS = "/rpc/modbus/readHoldingRegs";

        /// <summary>
        ///写入Modbus保持寄存器
        /// </summary>
		public const string WRITE_HOLDINGREGS = "/rpc/modbus/writeHoldingRegs";

        /// <summary>
        /// 读取Modbus输入寄存器
        /// </summary>
		public const string READ_INPUTREGS = "/rpc/modbus/readInputRegs";

        /// <summary>
        /// 写入Modbus输入寄存器
        /// </summary>
		public const string WRITE_INPUTREGS = "/rpc/modbus/writeInputRegs";

        /// <summary>
        /// 获取关节反馈
        /// </summary>
		public const string GET_JOINTS_FEED_BACK = "/rpc/motion_control/axis_group/getJointsFeedBack";

        /// <summary>
        /// 获取当前TCP位姿
        /// </summary>
		public const string GET_TCP_CURRENT_POSE = "/rpc/motion_control/axis_group/getTcpCurrentPose";

        /// <summary>
        /// 逆解，数值更简洁
        /// </summary>
		public const string CONVERT_CART_TO_JOINT_SIMPLE = "/rpc/motion_control/axis_group/convertCartToJointSimple";

        /// <summary>
        /// AutoMove
        /// </summary>
		public const string MOTION_AUTO_MOVE = "/rpc/motion_control/axis_group/autoMove";

        /// <summary>
        /// 进入轨迹控制模式
        /// </summary>
		public const string ENTER_TRAJECTORY_CONTROL = "/rpc/motion_control/axis_group/enterTrajectoryControl";

        /// <summary>
        /// 退出轨迹控制
        /// </summary>
		public const string EXIT_TRAJECTORY_CONTROL = "/rpc/motion_control/axis_group/exitTrajectory";

        /// <summary>
        /// 设置数据订阅参数
        /// </summary>
		public const string SET_POSITION_TRAJECTORY_PARAMS = "/rpc/motion_control/axis_group/setPositionTrajectoryParams";

        /// <summary>
        /// 设置udp订阅参数
        /// </summary>
		public const string SET_SUBSCRIBE_PARAMS = "/rpc/motion_control/axis_group/setSubscribeJointParams";

        /// <summary>
        /// 获取所有负载payload信息
        /// </summary>
		public const string GET_CURRENT_PAYLOAD = "/rpc/motion_control/axis_group/getCurrentPayload";

        /// <summary>
        /// 设置当前负载
        /// </summary>
		public const string SET_CURRENT_PAYLOAD = "/rpc/motion_control/axis_group/setCurrentPayload";

        /// <summary>
        /// 添加负载
        /// </summary>
		public const string ADD_PAYLOAD = "/rpc/motion_control/axis_group/addPayload";

        /// <summary>
        /// 删除负载
        /// </summary>
		public const string DELETE_PAYLOAD = "/rpc/motion_control/axis_group/deletePayload";

        /// <summary>
        /// 更新负载
        /// </summary>
		public const string UPDATE_PAYLOAD = "/rpc/motion_control/axis_group/updatePayload";

        /// <summary>
        /// 获取一个负载的信息
        /// </summary>
		public const string GET_PAYLOAD_BY_ID = "/rpc/motion_control/axis_group/getPayloadInfoById";

        /// <summary>
        /// 获取所有负载的摘要信息
        /// </summary>
		public const string GET_ALL_PAYLOAD_INFO = "/rpc/motion_control/axis_group/getAllValidPayloadSummaryInfo";

        /// <summary>
        /// 负载辨识开始前检查轴3是否水平
        /// </summary>
		public const string AXIS_THREE_HORIZONTAL = "/rpc/motion_control/axisThreeHorizontal";

        /// <summary>
        /// 获取负载辨识状态
        /// </summary>
		public const string GET_PAYLOAD_IDENTIFY_STATE = "/rpc/motion_control/getPayloadIdentifyState";

        /// <summary>
        /// 带负载参数一起启动负载辨识
        /// </summary>
		public const string START_PAYLOAD_IDENTIFY = "/rpc/motion_control/startPayloadIdentify";

        /// <summary>
        /// 开始负载辨识（旧版机器人控制柜用）
        /// </summary>
		public const string PAYLOAD_IDENTIFY_START = "/rpc/motion_control/payloadIdentifyStart";

        /// <summary>
        /// 结束负载辨识（旧版机器人控制柜用）
        /// </summary>
		public const string PAYLOAD_IDENTIFY_DONE = "/rpc/motion_control/payloadIdentifyDone";

        /// <summary>
        /// 获取负载辨识结果（旧版机器人控制柜用）
        /// </summary>
		public const string PAYLOAD_IDENTIFY_RESULT = "/rpc/motion_control/payloadIdentifyResult";

        /// <summary>
        /// 进行负载辨识前的干涉检测
        /// </summary>
		public const string INTERFERENCE_CHECK_FOR_PAYLOAD_IDENTIFY = "/rpc/motion_control/interferenceCheckForPayloadIdentify";

        /// <summary>
        /// 伺服上使能
        /// </summary>
		public const string SERVO_ON = "/rpc/motion_control/switchMotorOn";

        /// <summary>
        /// 伺服下使能
        /// </summary>
		public const string SERVO_OFF = "/rpc/motion_control/switchMotorOff";

        /// <summary>
        /// 伺服复位
        /// </summary>
		public const string SERVO_RESET = "/rpc/controller/callReset";

        /// <summary>
        /// 急停
        /// </summary>
		public const string CALL_EMERGENCY_STOP = "/rpc/controller/callEstop";

        /// <summary>
        ///启动程序解释器
        /// </summary>
		public const string INTERPRETER_START = "/rpc/interpreter/start";

        /// <summary>
        /// 解释器暂停执行程序
        /// </summary>
		public const string INTERPRETER_PAUSE = "/rpc/interpreter/pause";

        /// <summary>
        ///解释器继续执行程序
        /// </summary>
		public const string INTERPRETER_RESUME = "/rpc/interpreter/resume";

        /// <summary>
        /// 结束程序解释器
        /// </summary>
		public const string INTERPRETER_ABORT = "/rpc/interpreter/abort";

        /// <summary>
        ///获取程序解释器的执行状态
        /// </summary>
		public const string RPC_GET_INTERPRETER_STATUS = "/rpc/interpreter/getInterpreterStatus";

        /// <summary>
        /// 执行BAS指令
        /// </summary>
		public const string EXECUTE_BAS_SCRIPT = "/rpc/interpreter/execute";

        /// <summary>
        /// PC端向控制柜端发送当前的心跳状态
        /// </summary>
		public const string PC_HEART_BEAT = "/rpc/controller/PCSendHeartbeat";

        /// <summary>
        /// [RPC] 获取当前控制器软件的模式（手动或自动）
        /// </summary>
		public const string GET_SOFT_OP_MODE = "/rpc/controller/getSoftOpMode";

        /// <summary>
        /// [RPC] 设置控制器软件的模式（手动或自动）
        /// </summary>
		public const string SET_SOFT_OP_MODE = "/rpc/controller/setSoftOpMode";

        /// <summary>
        /// [RPC] 获取机器人的操作模式（手动或自动）
        /// </summary>
		public const string GET_OP_MODE = "/rpc/controller/getUserOpMode";

        /// <summary>
        /// [RPC] 设置机器人的操作模式（手动或自动）
        /// </summary>
		public const string SET_OP_MODE = "/rpc/controller/setUserOpMode";

        /// <summary>
        /// [RPC] 获取机器人状态
        /// </summary>
		public const string GET_ROBOT_STATUS = "/rpc/controller/getRobotStatus";

        /// <summary>
        /// [RPC] 获取当前控制器状态
        /// </summary>
		public const string GET_CTRL_STATUS = "/rpc/controller/getCtrlStatus";

        /// <summary>
        /// [RPC] 获取伺服状态
        /// </summary>
		public const string GET_SERVO_STATUS = "/rpc/controller/getServoStatus";

        /// <summary>
        /// [RPC] 获取控制柜版本
        /// </summary>
		public const string GET_VERSION = "/rpc/controller/getVersion";

        /// <summary>
        /// [RPC] 开关正面灯
        /// </summary>
		public const string SWITCH_LED_LIGHT = "/rpc/controller/ledLightSwitch";

        /// <summary>
        /// [RPC] 获取DH参数
        /// </summary>
		public const string GET_DH_PARAM = "/rpc/param_manager/getDH";

        /// <summary>
        /// [RPC] 设置DH参数
        /// </summary>
		public const string SET_DH_PARAM = "/rpc/param_manager/setDH";

        /// <summary>
        /// [RPC] 设置离线轨迹文件
        /// </summary>
		public const string SET_OFF_LINE_TRAJ_FILE = "/rpc/motion_control/axis_group/setOfflineTrajectoryFile";

        /// <summary>
        /// [RPC] 准备离线轨迹数据
        /// </summary>
		public const string PREPARE_OFF_LINE_TRAJ = "/rpc/motion_control/axis_group/PrepareOfflineTrajectory";

        /// <summary>
        /// [RPC] 执行离线轨迹数据
        /// </summary>
		public const string MOVE_OFF_LINE_TRAJ = "/rpc/motion_control/axis_group/moveOfflineTrajectory";

        /// <summary>
        /// [RPC] 获取拖动设置
        /// </summary>
		public const string GET_DRAG_SET = "/rpc/controller/getDragSet";

        /// <summary>
        /// [RPC] 设置拖动设置
        /// </summary>
		public const string SET_DRAG_SET = "/rpc/controller/dragSet";

        /// <summary>
        /// [RPC] 拖动状态请求
        /// </summary>
		public const string SET_DRAG_STATE = "/rpc/controller/dragState";

        /// <summary>
        /// [RPC] 获取用户软限位
        /// </summary>
		public const string GET_USER_SOFT_LIMIT = "/rpc/motion_control/axis_group/getUserSoftLimitWithUnit";

        /// <summary>
        /// [RPC] 添加字符串寄存器
        /// </summary>
		public const string ADD_SR_REGISTER = "/rpc/reg_manager/sr/addReg";

        /// <summary>
        /// [RPC] 更新字符串寄存器
        /// </summary>
		public const string UPDATE_SR_REGISTER = "/rpc/reg_manager/sr/updateReg";

        /// <summary>
        /// [RPC] 获取位字符串寄存器
        /// </summary>
		public const string GET_SR_REGISTER = "/rpc/reg_manager/sr/getReg";

        /// <summary>
        /// [RPC] 删除字符串寄存器
        /// </summary>
		public const string DELETE_SR_REGISTER = "/rpc/reg_manager/sr/deleteReg";

        /// <summary>
        /// [RPC] 添加整数寄存器
        /// </summary>
		public const string ADD_MR_REGISTER = "/rpc/reg_manager/mr/addReg";

        /// <summary>
        /// [RPC] 更新整数寄存器
        /// </summary>
		public const string UPDATE_MR_REGISTER = "/rpc/reg_manager/mr/updateReg";

        /// <summary>
        /// [RPC] 获取整数寄存器
        /// </summary>
		public const string GET_MR_REGISTER = "/rpc/reg_manager/mr/getReg";

        /// <summary>
        /// [RPC] 删除整数寄存器
        /// </summary>
		public const string DELETE_MR_REGISTER = "/rpc/reg_manager/mr/deleteReg";

        /// <summary>
        /// 获取所有激活状态的报警
        /// </summary>
		public const string GET_ALL_ACTIVE_ALARM = "get_unreset_errors";

        /// <summary>
        /// 获取最高优先级报警
        /// </summary>
		public const string GET_TOP_ALARM = "get_most_serious_alarm_code";

        /// <summary>
        /// 复位所有报警
        /// </summary>
		public const string RESET_ALARMS = "reset_all_errors";
		
        /// <summary>
        /// 持续手动移动
        /// </summary>
		public const string CONTINUOUS_MANUAL_MOVE = "rpc/motion_control/axis_group/doContinuousManualMove";

        /// <summary>
        /// 步进手动移动
        /// </summary>
		public const string STEP_MANUAL_MOVE = "rpc/motion_control/axis_group/doStepManualMove";

        /// <summary>
        /// 设置关节手动移动步长
        /// </summary>
		public const string SET_JOINT_MANUAL_STEP = "rpc/motion_control/axis_group/setJointManualStep";

        /// <summary>
        /// 设置笛卡尔手动移动步长
        /// </summary>
		public const string SET_CARTESIAN_MANUAL_STEP = "rpc/motion_control/axis_group/setCartesianManualStep";

        /// <summary>
        /// 设置姿态手动移动步长
        /// </summary>
		public const string SET_ORIENTATION_MANUAL_STEP = "rpc/motion_control/axis_group/setOrientationManualStep";

        /// <summary>
        /// 获取用户坐标系
        /// </summary>
		public const string GET_USER_COORDINATE = "rpc/coordinate_manager/getUserCoordInfoById";

        /// <summary>
        /// 获取工具坐标系
        /// </summary>
		public const string GET_TOOL_COORDINATE = "rpc/tool_manager/getToolInfoById";

        /// <summary>
        /// 更新用户坐标系
        /// </summary>
		public const string UPDATE_USER_COORDINATE = "rpc/coordinate_manager/updateUserCoord";

        /// <summary>
        /// 更新工具坐标系
        /// </summary>
		public const string UPDATE_TOOL_COORDINATE = "rpc/tool_manager/updateTool";

        /// <summary>
        /// 添加用户坐标系
        /// </summary>
		public const string ADD_USER_COORDINATE = "rpc/coordinate_manager/addUserCoord";

        /// <summary>
        /// 添加工具坐标系
        /// </summary>
		public const string ADD_TOOL_COORDINATE = "rpc/tool_manager/addTool";

        /// <summary>
        /// 删除用户坐标系
        /// </summary>
		public const string DELETE_USER_COORDINATE = "rpc/coordinate_manager/deleteUserCoord";

        /// <summary>
        /// 删除工具坐标系
        /// </summary>
		public const string DELETE_TOOL_COORDINATE = "rpc/tool_manager/deleteTool";

        /// <summary>
        /// 获取用户坐标系列表
        /// </summary>
		public const string GET_USER_COORDINATE_LIST = "rpc/coordinate_manager/getAllValidUserCoordSummaryInfo";

        /// <summary>
        ///获取工具坐标系列表
        /// </summary>
		public const string GET_TOOL_COORDINATE_LIST = "rpc/tool_manager/getAllValidToolSummaryInfo";
	}
}
