/*
 * Defines an attribute that attaches a description text to enum fields, and a StatusCode value
 * pairing an integer code with a description. The predefined StatusCode instances are built from
 * ErrorCode members, with each description read from that attribute by reflection when the
 * instance is created. GetDescription prefers a stored description and otherwise looks the code up
 * in ErrorCode. GetStatusCodeAccordingToAlarmService queries a controller's alarm service over
 * HTTP with RestSharp and turns its reply, a timeout or a failure into a StatusCode.
 */
using RestSharp;
using System;
using System.Reflection;
using Lanvilia.IR.Common;

namespace Lanvilia.IR
{
    /// <summary>
    /// 表示使用时Attribute的类
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class DescriptionAttribute : Attribute
    {
        /// <summary>
        /// 描述字符串
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="description">描述字符串</param>
        public DescriptionAttribute(string description)
        {
            // StatusCode reads only this attribute type from enum fields, so a description given
            // through any other attribute is not found.
            Description = description;
        }
    }

    /// <summary>
    /// 错误类，用来返回API的错误代码和错误描述
    /// </summary>
    public class StatusCode
    {
        /// <summary>
        /// 错误代码
        /// </summary>
        public int Code;

        /// <summary>
        /// 错误描述，通过GetDescription来获取
        /// </summary>
        private string description;

        /// <summary>
        /// 获取错误描述
        /// </summary>
        /// <returns>错误描述</returns>
        public string GetDescription()
        {
            // A non-empty stored text wins; because the ErrorCode constructor always stores a
            // non-null text, the lookup below is reached only for instances built with the int
            // constructor and a null or empty description.
            if (description != null && description.Length > 0)
            {
                return description;
            }
            else if (Enum.IsDefined(typeof(ErrorCode), Code))
            {
                // Code is a defined ErrorCode value here, so reflection finds the matching enum
                // member's field and reads its attribute.
                ErrorCode e = (ErrorCode)Code;
                FieldInfo? field = e.GetType().GetField(e.ToString());
                DescriptionAttribute? attribute = field.GetCustomAttribute<DescriptionAttribute>();
                if (attribute != null)
                {
                    return attribute.Description;
                }
                else
                    return "Description未补充";
            }
            else
                return "错误描述尚未定义";
        }

        #region 构造函数，外部使用不会直接实例化StatusCode

        /// <summary>
        /// Stores the text as given; a null or empty description makes GetDescription fall back to
        /// the ErrorCode lookup.
        /// </summary>
        public StatusCode(int errorCode, string description)
        {
            Code = errorCode;
            this.description = description;
        }

        public StatusCode(ErrorCode e)
        {
            Code = (int)e;
            // The description is resolved once, at construction; a member without the attribute
            // gets a fixed placeholder text instead of null.
            FieldInfo? field = e.GetType().GetField(e.ToString());
            DescriptionAttribute? attribute = field.GetCustomAttribute<DescriptionAttribute>();
            description = attribute?.Description ?? "Description未补充";
        }

        #endregion

        #region 静态成员

        /// <summary>
        /// 操作成功
        /// </summary>
        public static readonly StatusCode OK = new(ErrorCode.OK);

        /// <summary>
        /// 版本不一致
        /// </summary>
        public static readonly StatusCode IncompatibleVersion = new(ErrorCode.INCOMPATIBLE_VERSION);

        /// <summary>
        /// 连接超时
        /// </summary>
        public static readonly StatusCode TimeOut = new(ErrorCode.TIMEOUT);

        /// <summary>
        /// 接口待实现
        /// </summary>
        public static readonly StatusCode InterfaceNotImplemented = new(ErrorCode.INTERFACE_NOT_IMPLEMENTED);

        /// <summary>
        /// 变量、程序点位等序号越界
        /// </summary>
        public static readonly StatusCode IndexOutOfRange = new(ErrorCode.INDEX_OUT_OF_RANGE);

        /// <summary>
        /// 文件类型不支持
        /// </summary>
        public static readonly StatusCode UnsupportedFileType = new(ErrorCode.UNSUPPORTED_FILE_TYPE);

        /// <summary>
        /// 参数类型不支持
        /// </summary>
        public static readonly StatusCode UnsupportedParameter = new(ErrorCode.UNSUPPORTED_PARAMETER);

        /// <summary>
        /// 变量类型不支持
        /// </summary>
        public static readonly StatusCode UnsupportedSignalType = new(ErrorCode.UNSUPPORTED_SIGNALTYPE);

        /// <summary>
        /// 程序不存在
        /// </summary>
        public static readonly StatusCode ProgramNotFound = new(ErrorCode.PROGRAM_NOT_FOUND);

        /// <summary>
        /// 程序点位不存在
        /// </summary>
        public static readonly StatusCode ProgramPoseNotFound = new(ErrorCode.PROGRAM_POSE_NOT_FOUND);

        /// <summary>
        /// 程序插入点位失败
        /// </summary>
        public static readonly StatusCode WriteProgramPoseFailed = new(ErrorCode.WRITE_PROGRAM_FAILED);

        /// <summary>
        /// 获取报警码失败
        /// </summary>
        public static readonly StatusCode GetAlarmCodeFailed = new(ErrorCode.GET_ALARM_CODE_FAILED);

        /// <summary>
        /// 程序点位类型不符合指令预期，如直线运动指令要求的程序点位是cartesian，但实际传入为joint类型时
        /// </summary>
        public static readonly StatusCode WrongPositionInfo = new(ErrorCode.WRONG_POSITION_INFO);

        /// <summary>
        /// 不受支持的TRA类型
        /// </summary>
        public static readonly StatusCode UnsupportedTraType = new(ErrorCode.UNSUPPORTED_TRA_TYPE);

        /// <summary>
        /// 文件无法找到
        /// </summary>
        public static readonly StatusCode FileNotFound = new(ErrorCode.FILE_NOT_FOUND);

        /// <summary>
        /// 文件已存在，不允许添加
        /// </summary>
        public static readonly StatusCode FileAlreadyExist = new(ErrorCode.FILE_ALREADY_EXIST);

        /// <summary>
        /// 获取报警描述失败
        /// </summary>
        public static readonly StatusCode GetAlarmDescFailed = new(ErrorCode.GET_ALARM_DESC_FAILED);

        /// <summary>
        /// 清除报警失败
        /// </summary>
        public static readonly StatusCode ResetAlarmErrorsFailed = new(ErrorCode.RESET_ALARM_ERRORS_FAILED);

        /// <summary>
        /// 获取全量报警数据失败
        /// </summary>
        public static readonly StatusCode GetAllAlarmsFailed = new(ErrorCode.GET_ALL_ALARMS_FAILED);

        /// <summary>
        /// 错误的数据格式
        /// </summary>
        public static readonly StatusCode WrongDataFormat = new(ErrorCode.WRONG_DATA_FORMAT);

        /// <summary>
        /// 连接控制器失败
        /// </summary>
        public static readonly StatusCode ConnectFailed = new(ErrorCode.CONNECT_FAILED);

        /// <summary>
        /// 点位序号重复
        /// </summary>
        public static readonly StatusCode PoseIndexDuplicated = new(ErrorCode.POSE_INDEX_DUPLICATED);

        /// <summary>
        /// 控制器返回报错
        /// </summary>
        public static readonly StatusCode ConrollerError = new(ErrorCode.CONTROLLER_ERROR);

        /// <summary>
        /// 其他原因
        /// </summary>
        public static readonly StatusCode OtherReason = new(ErrorCode.OTHER_REASON);

        #endregion //静态成员

        #region 统一方法
        /// <summary>
        /// 获取alarmService返回的错误描述
        /// </summary>
        public static StatusCode GetStatusCodeAccordingToAlarmService(string controllerIp, string serverErrorCode)
        {
            // Any exception in this block, including one from a null serverErrorCode or an
            // unexpected body, is caught below and reported as code -254, so it does not escape to
            // the caller.
            try
            {
                // The alarm service is reached on the controller at the port from
                // Const.ALARM_SERVICE_PORT, and the request targets the root path through an empty
                // resource.
                string url = $"http://{controllerIp}:{Const.ALARM_SERVICE_PORT}";
                string resource = "";
                using RestClient client = new RestClient(url);
                RestRequest request = new RestRequest(resource);
                request.Method = Method.Get;
                // Bounds how long the synchronous Execute call below can wait for the service
                // before RestSharp reports a failure.
                request.Timeout = TimeSpan.FromSeconds(5);
                // 获取报警对应的详细描述 length必须为16，否则可能出现未知错误（尝试获取一个16位的错误信息，最后主控却返回了12条详情的概述）
                serverErrorCode = serverErrorCode.PadLeft(16, '0');
                // All three values travel as query-string parameters with the language fixed;
                // alarm_code is the zero-padded value, e.g. 1A2B is sent as 0000000000001A2B,
                // while a code already 16 or more characters long is sent unchanged.
                request.AddParameter("cmd", "get_alarm_code_detail", ParameterType.QueryString);
                request.AddParameter("alarm_code", serverErrorCode, ParameterType.QueryString);
                request.AddParameter("language", "cn", ParameterType.QueryString);
                // Execute is synchronous, so the calling thread blocks until a reply, an error or
                // the timeout.
                var response = client.Execute(request);
                if (response != null && response.IsSuccessful)
                {
                    // The body is read dynamically; a missing statusCode becomes 0 and a missing
                    // param.result becomes a fixed fallback text, so an incomplete reply still
                    // produces a StatusCode.
                    dynamic obResult = Newtonsoft.Json.JsonConvert.DeserializeObject(response.Content!);
                    int statusCode = obResult?.statusCode ?? 0;
                    string res = obResult?.param?.result?.ToString() ?? "获取报警详情失败";
                    // Any status other than 1000, including the 0 default, yields code -17, and
                    // 1000 yields -254; both carry the service's result text.
                    if (statusCode != 1000)
                    {
                        return new StatusCode(-17, $"从服务端获取报警详情失败: \n{res}");
                    }
                    else
                    {
                        return new StatusCode(-254, $"服务端返回错误信息: \n{res}");
                    }

                }
                else if (response != null && response.ResponseStatus.Equals(ResponseStatus.TimedOut))
                {
                    // A timeout returns the shared predefined instance, so its description comes
                    // from the ErrorCode attribute rather than from the service.
                    return GetAlarmDescFailed;
                }
                else
                {
                    // Any other failure uses -255 with RestSharp's error message, or a fixed text
                    // when that message is null.
                    return new StatusCode(-255, response?.ErrorMessage ?? "请求失败，原因未知");
                }
            }
            catch (Exception e)
            {
                // The exception message is appended to a fixed prefix under code -254, the same
                // code used for a reply with status 1000.
                return new StatusCode(-254, "无法从服务端获取报警信息！ex: " + e.Message);
            }
        }
        #endregion 统一方法
    }
}
