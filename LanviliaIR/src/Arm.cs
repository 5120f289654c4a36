/*
 * Drives a robot controller over JSON-over-HTTP RPC, either directly or through a local proxy
 * executable that the constructor locates, starts on a free loopback port and probes until it
 * accepts connections. Every controller call goes through the one REST client held here: it posts
 * a Request body, and Util.CheckRpcResponse turns the reply into dynamic data plus a StatusCode.
 * Connect must run before the feature sub-interfaces exist; it builds them, then reads the model
 * name and version. An optional background heartbeat thread keeps posting while access is held.
 * Disconnect, Dispose and the process-exit and unhandled-exception hooks all stop the proxy
 * through SafeKillProxyProcess. The DEBUG symbol defined here keeps the Debug.WriteLine calls
 * compiled in.
 */
#define DEBUG

using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

using Lanvilia.IR.Alarm;
using Lanvilia.IR.Common;
using Lanvilia.IR.CoordinateSystem;
using Lanvilia.IR.Execution;
using Lanvilia.IR.FileManager;
using Lanvilia.IR.Jogging;
using Lanvilia.IR.Motion;
using Lanvilia.IR.ProgramPoses;
using Lanvilia.IR.Registers;
using Lanvilia.IR.Signals;
using Lanvilia.IR.SubPub;
using Lanvilia.IR.Trajectory;
using Lanvilia.IR.Types;

using Newtonsoft.Json;

using RestSharp;

namespace Lanvilia.IR;

/// <summary>
/// Owns the transport and the proxy process for one controller; the sub-interfaces built in Connect
/// receive this instance (the file manager receives only the IP) and read the transport from it.
/// </summary>
public class Arm : IDisposable
{
	#region Member variables
	/// <summary>
	/// Assigned only at the end of the constructor's try block, so an instance that exists always
	/// has it; it is passed to CheckRpcResponse and to the file manager.
	/// </summary>
	private readonly string _controllerIp;
	/// <summary>
	/// Replaced by each AcquireAccess call; ReleaseAccess joins whatever thread it holds at that
	/// moment.
	/// </summary>
	private Thread? _heartbeatThread = null;
	/// <summary>
	/// Loop flag shared with the heartbeat thread: AcquireAccess sets it, while ReleaseAccess,
	/// Dispose and the thread's own finally block clear it.
	/// </summary>
	private bool _heartbeatRunning = false;
	/// <summary>
	/// Set true only at the end of a Connect that succeeds, and false by Disconnect.
	/// </summary>
	private bool _isConnected = false;
	/// <summary>
	/// Each sub-interface field stays null until Connect creates it and is nulled again by
	/// Disconnect.
	/// </summary>
	private ISignals? _signals = null;
	private IFileManager? _files = null;
	private IProgramPoses? _programPoses = null;
	private IExecution? _execution = null;
	private ITrajectory? _trajectory = null;
	private IMotion? _motion = null;
	private IRegisters? _registers = null;
	private IAlarm? _alarm = null;
	private IJogging? _jogging = null;
	private ICoordinateSystem? _coordinateSystem = null;
	private ISubPub? _subPub = null;
	/// <summary>
	/// Base URL is either the loopback proxy port or the controller's web service port; Connect
	/// reads the port back from it to re-probe a restarted proxy.
	/// </summary>
	private RestClient? _webClient = null;
	/// <summary>
	/// Null in direct mode and after SafeKillProxyProcess; Connect treats null with saved start
	/// info as a stopped proxy to relaunch.
	/// </summary>
	private Process? _localProxyProc = null;
	/// <summary>
	/// Kept so Connect can relaunch the proxy with the same arguments and port after Disconnect; it
	/// stays null in direct mode.
	/// </summary>
	private ProcessStartInfo? _proxyStartInfo = null;
	/// <summary>
	/// Guards Dispose(bool) so its cleanup runs at most once.
	/// </summary>
	private bool _disposed = false;

	#endregion Member variables

	#region Properties
	public string ControllerIP => _controllerIp;
	/// <summary>
	/// These properties return null before Connect and after Disconnect, so callers must connect
	/// first.
	/// </summary>
	public ISignals? Signals => _signals;
	public IFileManager? FileManager => _files;
	public IProgramPoses? ProgramPoses => _programPoses;
	public IExecution? Execution => _execution;
	public ITrajectory? Trajectory => _trajectory;
	public IMotion? Motion => _motion;
	public IRegisters? Registers => _registers;
	public IAlarm? Alarm => _alarm;
	public IJogging? Jogging => _jogging;
	public ICoordinateSystem? CoordinateSystem => _coordinateSystem;
	public ISubPub? SubPub => _subPub;
	/// <summary>
	/// Exposes the shared client so sub-interfaces can post on the same base URL and port.
	/// </summary>
	public RestClient? WebClient => _webClient;
	#endregion Properties

	#region Constructor and lifetime management

	/// <summary>
	/// With localProxy true the order matters: pick a port, point the client at it, find the
	/// executable, start it, hook the exit handlers, then probe. With false the client targets the
	/// controller directly and no process is started. Any failure throws after cleanup.
	/// </summary>
	public Arm(string controllerIP, bool localProxy = true)
	{
		try
		{
			Console.WriteLine("Copyright 2016 Lanvilia Robotics Ltd. All rights reserved.");
			Console.WriteLine("SDK Version: 2.0.2.0.2b60d272");
			Console.WriteLine("SDK User Manual: https://dev.robotsdk.example/docs/sdk/");

			if (localProxy)
			{
				// 校验并验证可用的代理端口
				int proxyPort = FindAvailablePort();

				// 通过本地代理服务连接控制器
				_webClient = new RestClient($"http://127.0.0.1:{proxyPort}");

				// 从当前目录和Tools目录下中查找代理服务可执行文件
				string proxyServiceExecutable = FindProxyServiceExecutable();
				// FindProxyServiceExecutable signals that nothing was found by returning
				// string.Empty, which is checked here.
				if (string.Empty == proxyServiceExecutable)
				{
					throw new InvalidOperationException("未找到代理服务可执行文件，请将代理服务可执行文件（controller_proxy_service_windows_amd64.exe）放置在当前目录或Tools目录下");
				}

				// The proxy is told both the controller IP and the loopback port chosen above, so
				// the client and the proxy agree on the port.
				ProcessStartInfo proxyStartInfo = new ProcessStartInfo
				{
					FileName = proxyServiceExecutable,
					Arguments = $"-ip {controllerIP} -port {proxyPort} -sdk", //取消-ip 选项将监听任何网络接口，建议指定
					CreateNoWindow = true,
					UseShellExecute = false,
					RedirectStandardOutput = false,
					RedirectStandardError = false,
					WorkingDirectory = Path.GetDirectoryName(proxyServiceExecutable) // 设置工作目录
				};

				// 启动代理服务可执行文件
				_proxyStartInfo = proxyStartInfo;
				// Process.Start can return null, which is treated here as a failed launch.
				_localProxyProc = Process.Start(proxyStartInfo);
				if (_localProxyProc == null)
				{
					throw new InvalidOperationException("无法启动代理服务进程");
				}

				// 添加进程退出时的事件处理
				_localProxyProc.Exited += (sender, args) =>
				{
					string errors = _localProxyProc.StandardError.ReadToEnd();
					throw new InvalidOperationException(
						$"代理服务在发出就绪信号前退出！\n" +
						$"退出代码: {_localProxyProc.ExitCode}\n" +
						$"错误输出: {errors}");
				};

				// 添加进程退出钩子方法：
				AppDomain.CurrentDomain.ProcessExit += OnProcessExit;
				// 添加未处理异常的钩子来确保清理
				AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;

				// 等待代理服务启动完成，最多等待3次，每次等待1秒
				bool isProxyServiceRunning = false;
				// Polls the proxy up to 3 times. Each round is a 100 ms connect probe and then a 1
				// s sleep, so it gives up after about 3.3 s. Only a connect that succeeds within
				// 100 ms counts as running; a refused one means the proxy is not listening yet.
				for (int i = 0; i < 3; i++)
				{
					using (var tcpClient = new TcpClient())
					{
						var result = tcpClient.BeginConnect("127.0.0.1", proxyPort, null, null);
						isProxyServiceRunning = result.AsyncWaitHandle.WaitOne(100, true) && tcpClient.Connected;
					}

					if (isProxyServiceRunning)
					{
						break;
					}

					//等待1秒
					Thread.Sleep(1000);
				}

				// If the proxy never answered the probes, the constructor throws here. The catch
				// below logs the error, stops the proxy and rethrows it, so no Arm instance is
				// returned.
				if (!isProxyServiceRunning)
				{
					throw new InvalidOperationException("无法启动代理服务进程");
				}

				Console.WriteLine($"代理服务运行在{proxyPort}端口");
			}
			else
			{
				// 直接连接控制器
				_webClient = new RestClient($"http://{controllerIP}:{Const.WEB_SERVICE_PORT}");
			}

			// Reached only after the chosen transport is ready, so the readonly IP is never set on
			// an instance whose setup threw.
			_controllerIp = controllerIP;
		}
		catch (Exception e)
		{
			// Cleanup runs before the rethrow: it stops any proxy already started and detaches the
			// static AppDomain hooks, which would otherwise keep a reference to this failed
			// instance.
			Console.WriteLine("初始化代理服务时发生错误: " + e.Message);
			Debug.WriteLine($"Arm 构造函数异常: {e}");
			SafeKillProxyProcess();
			AppDomain.CurrentDomain.ProcessExit -= OnProcessExit;
			AppDomain.CurrentDomain.UnhandledException -= OnUnhandledException;
			throw;
		}
	}

	/// <summary>
	/// Probes loopback ports from 20000 to 50000 in order and returns the first one where a connect
	/// attempt has not succeeded within 100 ms (refused or unanswered). A port that accepts within
	/// that window is skipped, and so is one whose probe throws SocketException. If every port in the range is skipped,
	/// InvalidOperationException names the range.
	/// </summary>
	private int FindAvailablePort(int? portRangeStart = 20000, int? portRangeEnd = 50000)
	{
		// Each closed port costs up to 100 ms. Example: if 20000 accepts a connection and 20001
		// does not answer, 20001 is returned after about 200 ms.
		for (int port = portRangeStart.Value; port <= portRangeEnd.Value; port++)
		{
			try
			{
				using (var tcpClient = new TcpClient())
				{
					var result = tcpClient.BeginConnect("127.0.0.1", port, null, null);
					// The port counts as free only when the connect does not complete in time; a
					// port with a listener counts as taken.
					var success = result.AsyncWaitHandle.WaitOne(100, true) && tcpClient.Connected;
					if (!success)
					{
						// 端口可用
						return port;
					}
				}
			}
			catch (SocketException)
			{
				continue;
			}
		}

		// 如果没有找到可用端口
		throw new InvalidOperationException($"在指定端口范围 {portRangeStart}-{portRangeEnd} 内未找到可用端口");
	}

	/// <summary>
	/// Builds a fixed list of candidate locations relative to the executing assembly, the current
	/// directory and the app base directory, and returns the first that exists.
	/// </summary>
	private string FindProxyServiceExecutable()
	{
		string serviceName = "controller_proxy_service_windows_amd64.exe";
		// 查找可能的路径
		string[] possiblePaths = new[]
		{
			// 项目中的Tools目录（构建输出目录）
			Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Tools", serviceName),
			// 程序集所在目录
			Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), serviceName),
			// 上级目录中的Tools目录
			Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)), "Tools", serviceName),
			// 当前工作目录中的Tools目录
			Path.Combine(Directory.GetCurrentDirectory(), "Tools", serviceName),
			// 当前工作目录
			Path.Combine(Directory.GetCurrentDirectory(), serviceName),
			// 项目目录结构：release中包含tools目录（示例路径：project/content/tools）
			Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "..", "..", "content", "Tools", serviceName),
			// 在包级别目录中查找（NuGet包中的不同位置）
			Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "..", "..", "tools", serviceName),
			// 查找发布/部署场景下的路径
			Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tools", serviceName),
			Path.Combine(AppDomain.CurrentDomain.BaseDirectory, serviceName),
			// 额外的通用搜索路径（适用于各种包结构）
			Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "..", "..", "..", "content", "Tools", serviceName),
			Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "..", "..", "..", "contentFiles", "any", "any", "Tools", serviceName),
			Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "..", "..", "..", "..", "bin", "Debug", "net6.0", "Tools", serviceName),
			Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "..", "..", "..", "..", "bin", "Release", "net6.0", "Tools", serviceName),
			Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "..", "..", "..", "..", "bin", "Debug", "net8.0", "Tools", serviceName),
			Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "..", "..", "..", "..", "bin", "Release", "net8.0", "Tools", serviceName),
			// 应用程序路径直接（可执行文件或插件情况）
			serviceName
		};

		// Checked in array order, so the first match wins; the bare file name at the end is
		// resolved against the current working directory.
		foreach (string possibleProxyServicePath in possiblePaths)
		{
			if (File.Exists(possibleProxyServicePath))
			{
				Console.WriteLine("找到代理服务可执行文件: " + possibleProxyServicePath);
				return possibleProxyServicePath;
			}
		}

		// The empty-string return is what the constructor tests to raise its own error.
		Console.WriteLine("未找到代理服务可执行文件，请将代理服务可执行文件（controller_proxy_service_windows_amd64.exe）放置在当前目录或Tools目录下");
		return string.Empty;
	}

	/// <summary>
	/// Restarts a stopped proxy, builds every sub-interface on a pool thread within a 10 s window,
	/// then reads the model and version. It returns OK only when both reads succeed; any exception
	/// becomes status -255 with its message.
	/// </summary>
	public async Task<StatusCode> Connect()
	{
		CancellationTokenSource cts = new CancellationTokenSource();
		TimeSpan timeout = TimeSpan.FromSeconds(10); // 设置超时时间
		cts.CancelAfter(timeout);
		try
		{
			// Disconnect stops the local proxy; connecting again starts it on the same port and
			// waits, as the constructor does, until it accepts connections.
			if (_proxyStartInfo != null && _localProxyProc == null)
			{
				// Runs only in proxy mode after Disconnect has cleared the process; in direct mode
				// the start info is null and this block is skipped.
				_localProxyProc = Process.Start(_proxyStartInfo);
				// Up to 30 rounds of a 100 ms probe and a 100 ms sleep, about 6 s at most; if the
				// proxy never accepts, no error is raised here and the later model query reports
				// the failure.
				for (int i = 0; i < 30; i++)
				{
					using var tcpClient = new TcpClient();
					var result = tcpClient.BeginConnect("127.0.0.1", _webClient!.Options.BaseUrl!.Port, null, null);
					if (result.AsyncWaitHandle.WaitOne(100, true) && tcpClient.Connected)
						break;
					Thread.Sleep(100);
				}
			}

			// The initializers only construct objects around this instance; they run in the order
			// listed.
			var connectTask = Task.Run(() =>
			{
				// 初始化各个子接口
				InitializeFileManager();
				InitializeMotion();
				InitializeProgramPoses();
				InitializeSignals();
				InitializeRegisters();
				InitializeAlarm();
				InitializeJogging();
				InitializeExecution();
				InitializeTrajectory();
				InitializeCoordinateSystem();
				InitializeSubPub();
			});

			// Waits for whichever ends first, the initializers or the 10 s delay; the result of
			// connectTask itself is not inspected before the model query runs.
			await Task.WhenAny(
				connectTask,
				Task.Delay(timeout, cts.Token));

			// 获取机器人型号、版本信息
			var (modelInfo, ret) = GetArmModelInfo();
			if (ret != StatusCode.OK)
			{
				Console.WriteLine("Controller error occurred while getting model info.");
				return StatusCode.ConnectFailed;
			}

			// 检查控制器版本
			string recommendVersion;
			// Both branches set 1.5.0, so the model check does not change the version threshold.
			if (modelInfo.Contains("GBT-C"))
			{
				// 目前GBT-C机器人的版本号与IRC5P-C相同
				recommendVersion = "1.5.0";
			}
			else
			{
				recommendVersion = "1.5.0";
			}

			Console.WriteLine("Robot Model: " + modelInfo);
			Debug.WriteLine("Robot Model: " + modelInfo);

			// 获取版本信息
			var (versionInfo, ret2) = GetVersion();
			if (ret2 != StatusCode.OK)
			{
				Console.WriteLine("Controller error occurred while getting version info.");
				return StatusCode.ConnectFailed;
			}

			// 检查版本号数字
			string[] versionParts = versionInfo.Split('.');
			string[] recommendVersionParts = recommendVersion.Split('.');

			// Compares part by part: equal parts continue, a higher part stops the scan, a lower
			// part counts and continues. Example: 1.4.9 against 1.5.0 gives 1 equal, 4 lower
			// (lowFlag 1), then 9 higher stops, so the warning prints; 1.6.0 stops at 6 with
			// lowFlag 0.
			int lowFlag = 0;
			for (int i = 0; i < 3; i++)
			{
				if (int.Parse(versionParts[i]) == int.Parse(recommendVersionParts[i]))
				{
					continue;
				}
				if (int.Parse(versionParts[i]) > int.Parse(recommendVersionParts[i]))
				{
					break;
				}

				lowFlag++;
			}

			var ver = versionParts[0] + "." + versionParts[1] + "." + versionParts[2];
			var recommendVer = recommendVersionParts[0] + "." + recommendVersionParts[1] + "." + recommendVersionParts[2];
			// A low version only prints a warning in two languages; Connect still returns OK.
			if (lowFlag > 0)
			{
				Console.WriteLine("Warning: The controller version: " + ver + " is too low, recommended upgrade to " + recommendVer + ".");
				Console.WriteLine("警告：控制器版本：" + ver + " 太低，建议升级到 " + recommendVer + "。");
			}

			Console.WriteLine("Controller version: " + versionInfo);
			Debug.WriteLine("Controller version: " + versionInfo);

			// 基础连接成功
			_isConnected = true;
			return StatusCode.OK;
		}
		catch (Exception e)
		{
			return new StatusCode(-255, e.Message);
		}
	}

	/// <summary>
	/// 同步连接：Connect() 的同步形式，等待连接完成后返回其状态
	/// </summary>
	public StatusCode ConnectSync()
	{
		// Blocks the calling thread until Connect finishes, which can take the 10 s window plus
		// the restart probing and two 5 s requests.
		return Connect().GetAwaiter().GetResult();
	}

	/// <summary>
	/// Drops every sub-interface, so those properties return null until Connect rebuilds them. The
	/// REST client is kept. The proxy process is stopped; Connect starts it again.
	/// </summary>
	public StatusCode Disconnect()
	{
		_files = null;
		_signals = null;
		_motion = null;
		_execution = null;
		_programPoses = null;
		_registers = null;
		_alarm = null;
		_jogging = null;
		_trajectory = null;
		_coordinateSystem = null;
		_subPub = null;
		// The heartbeat thread is left running; ReleaseAccess is the call that stops it.
		_isConnected = false;

		// 安全地终止本地代理进程
		SafeKillProxyProcess();

		return StatusCode.OK;
	}

	/// <summary>
	/// IsConnected and IsConnect return the same flag.
	/// </summary>
	public bool IsConnected()
	{
		return _isConnected;
	}

	public bool IsConnect()
	{
		return _isConnected;
	}

	/// <summary>
	/// 在需要维持远程控制器的约定的场景下(例如：程序模式下发布指令)，持续的告知其PC端的存活状态
	///
	/// 例如：需要PC端进行交互的，调用该API(内置一个子线程)保持约定。
	/// 例如：无需PC端交互的，或不需要保持约定的，可以无需调用该API
	/// </summary>
	public void AcquireAccess()
	{
		// Each call starts a new background thread, which does not keep the process alive at exit.
		_heartbeatRunning = true;
		_heartbeatThread = new Thread(Heartbeat) { IsBackground = true };
		_heartbeatThread.Start();
	}

	/// <summary>
	/// 释放PC端通过控制器的约定，协助协议栈进行资源的释放
	/// </summary>
	public void ReleaseAccess()
	{
		// Clearing the flag stops the loop at its next check; the join can wait through the 2 s
		// sleep and a request of up to 5 s.
		_heartbeatRunning = false;
		if (_heartbeatThread != null && _heartbeatThread.IsAlive)
		{
			_heartbeatThread.Join();
		}
	}

	/// <summary>
	/// Posts a heartbeat every 2 s while _heartbeatRunning is true. The first failed response or
	/// exception ends the loop, and the finally block clears _heartbeatRunning, so AcquireAccess must be
	/// called again to resume.
	/// </summary>
	private void Heartbeat()
	{
		try
		{
			while (_heartbeatRunning)
			{
				// A fresh request is built each round because RestRequest carries its own body and
				// timeout.
				var request = new RestRequest("/rpc/controller/PCSendHeartbeat", Method.Post);
				// 增加请求超时时间为5秒
				request.Timeout = TimeSpan.FromSeconds(5);

				// construct request body
				var requestBody = new Request();
				string bodyContent = JsonConvert.SerializeObject(requestBody);
				request.AddParameter("application/json", bodyContent, ParameterType.RequestBody);

				var response = _webClient.Execute(request);
				(_, StatusCode? code) = Util.CheckRpcResponse(_controllerIp, response);
				// Any non-OK status ends the loop for good; the finally block then clears the
				// running flag.
				if (code != StatusCode.OK)
				{
					Console.WriteLine("[heartbeat] heartbeat failed! " + code.GetDescription());
					break;
				}

				// Sets the 2 s spacing between heartbeats, not counting the request's own time.
				Thread.Sleep(2000);
			}
		}
		catch (Exception e)
		{
			Console.WriteLine("[heartbeat] something wrong " + e.Message);
		}
		finally
		{
			_heartbeatRunning = false;
		}

	}

	/// <summary>
	/// Posts an empty Request, and on an OK status casts the number at data.param.result.data.data
	/// to the enum. A controller error returns WRONG_DATA with the controller's status; an
	/// exception returns WRONG_DATA with status -255. GetCtrlState and GetServoState follow the
	/// same steps on their own endpoints.
	/// </summary>
	public (RobotState, StatusCode) GetRobotState()
	{
		try
		{
			var request = new RestRequest("/rpc/controller/getRobotStatus", Method.Post);
			// 增加请求超时时间为5秒
			request.Timeout = TimeSpan.FromSeconds(5);

			// construct request body
			var requestBody = new Request();
			string bodyContent = JsonConvert.SerializeObject(requestBody);
			request.AddParameter("application/json", bodyContent, ParameterType.RequestBody);

			var response = _webClient.Execute(request);
			(dynamic? data, StatusCode? code) = Util.CheckRpcResponse(_controllerIp, response);
			if (code != StatusCode.OK)
			{
				return (RobotState.WRONG_DATA, code);
			}

			RobotState state = (RobotState)data.param.result.data.data;

			return (state, StatusCode.OK);
		}
		catch (Exception e)
		{
			return (RobotState.WRONG_DATA, new StatusCode(-255, e.Message));
		}
	}

	/// <summary>
	/// Same path as GetRobotState, read as CtrlState.
	/// </summary>
	public (CtrlState, StatusCode) GetCtrlState()
	{
		try
		{
			var request = new RestRequest("/rpc/controller/getCtrlStatus", Method.Post);
			// 增加请求超时时间为5秒
			request.Timeout = TimeSpan.FromSeconds(5);

			// construct request body
			var requestBody = new Request();
			string bodyContent = JsonConvert.SerializeObject(requestBody);
			request.AddParameter("application/json", bodyContent, ParameterType.RequestBody);

			var response = _webClient.Execute(request);
			(dynamic? data, StatusCode? code) = Util.CheckRpcResponse(_controllerIp, response);
			if (code != StatusCode.OK)
			{
				return (CtrlState.WRONG_DATA, code);
			}

			CtrlState state = (CtrlState)data.param.result.data.data;

			return (state, StatusCode.OK);
		}
		catch (Exception e)
		{
			return (CtrlState.WRONG_DATA, new StatusCode(-255, e.Message));
		}
	}

	/// <summary>
	/// Same path as GetRobotState, read as ServoState.
	/// </summary>
	public (ServoState, StatusCode) GetServoState()
	{
		try
		{
			var request = new RestRequest("/rpc/controller/getServoStatus", Method.Post);
			// 增加请求超时时间为5秒
			request.Timeout = TimeSpan.FromSeconds(5);

			// construct request body
			var requestBody = new Request();
			string bodyContent = JsonConvert.SerializeObject(requestBody);
			request.AddParameter("application/json", bodyContent, ParameterType.RequestBody);

			var response = _webClient.Execute(request);
			(dynamic? data, StatusCode? code) = Util.CheckRpcResponse(_controllerIp, response);
			if (code != StatusCode.OK)
			{
				return (ServoState.WRONG_DATA, code);
			}

			ServoState state = (ServoState)data.param.result.data.data;

			return (state, StatusCode.OK);
		}
		catch (Exception e)
		{
			return (ServoState.WRONG_DATA, new StatusCode(-255, e.Message));
		}
	}

	/// <summary>
	/// Reads the model name of the first entry in the axis group list; an empty list throws and
	/// comes back as null with status -255.
	/// </summary>
	public (string, StatusCode) GetArmModelInfo()
	{
		try
		{
			var request = new RestRequest("/rpc/motion_control/getAxisGroupInfoList", Method.Post);
			// 增加请求超时时间为5秒
			request.Timeout = TimeSpan.FromSeconds(5);

			// construct request body
			var requestBody = new Request();
			string bodyContent = JsonConvert.SerializeObject(requestBody);
			request.AddParameter("application/json", bodyContent, ParameterType.RequestBody);

			var response = _webClient.Execute(request);
			(dynamic? data, StatusCode? code) = Util.CheckRpcResponse(_controllerIp, response);
			if (code != StatusCode.OK)
			{
				// A controller error returns an empty string, while the catch below returns null,
				// so callers must check the status before using the text.
				return ("", code);
			}

			string modelName = data.param.result.data.info_list[0].model_name;

			return (modelName, StatusCode.OK);
		}
		catch (Exception e)
		{
			return (null, new StatusCode(-255, e.Message));
		}
	}

	/// <summary>
	/// Returns the raw version string that Connect splits on dots and compares part by part.
	/// </summary>
	public (string, StatusCode) GetVersion()
	{
		try
		{
			var request = new RestRequest("/rpc/controller/getVersion", Method.Post);
			// 增加请求超时时间为5秒
			request.Timeout = TimeSpan.FromSeconds(5);

			// construct request body
			var requestBody = new Request();
			string bodyContent = JsonConvert.SerializeObject(requestBody);
			request.AddParameter("application/json", bodyContent, ParameterType.RequestBody);

			var response = _webClient.Execute(request);
			(dynamic? data, StatusCode? code) = Util.CheckRpcResponse(_controllerIp, response);
			if (code != StatusCode.OK)
			{
				return ("", code);
			}

			string versionStr = data.param.result.data.data;

			return (versionStr, StatusCode.OK);
		}
		catch (Exception e)
		{
			return (null, new StatusCode(-255, e.Message));
		}
	}

	/// <summary>
	/// The flag is wrapped twice, in Request&lt;bool&gt; inside Request&lt;Request&lt;bool&gt;&gt;,
	/// so the value sits one level below the outer body.
	/// </summary>
	public StatusCode SwitchLedLight(bool mode)
	{
		try
		{
			var request = new RestRequest("/rpc/controller/ledLightSwitch", Method.Post);
			// 增加请求超时时间为5秒
			request.Timeout = TimeSpan.FromSeconds(5);

			// construct request body
			var requestBody = new Request<bool>(mode);
			var requestBodyFinal = new Request<Request<bool>>(requestBody);
			string bodyContent = JsonConvert.SerializeObject(requestBodyFinal);
			request.AddParameter("application/json", bodyContent, ParameterType.RequestBody);

			var response = _webClient.Execute(request);
			(_, StatusCode? code) = Util.CheckRpcResponse(_controllerIp, response);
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

	/// <summary>
	/// Like ServoOff, ServoReset and Estop, this posts an empty body and reports the controller's
	/// status unchanged, or -255 on an exception, without throwing.
	/// </summary>
	public StatusCode ServoOn()
	{
		try
		{
			var request = new RestRequest("/rpc/motion_control/switchMotorOn", Method.Post);
			// 增加请求超时时间为5秒
			request.Timeout = TimeSpan.FromSeconds(5);

			// construct request body
			var requestBody = new Request();
			string bodyContent = JsonConvert.SerializeObject(requestBody);
			request.AddParameter("application/json", bodyContent, ParameterType.RequestBody);

			var response = _webClient.Execute(request);
			(_, StatusCode? code) = Util.CheckRpcResponse(_controllerIp, response);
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

	public StatusCode ServoOff()
	{
		try
		{
			var request = new RestRequest("/rpc/motion_control/switchMotorOff", Method.Post);
			// 增加请求超时时间为5秒
			request.Timeout = TimeSpan.FromSeconds(5);

			// construct request body
			var requestBody = new Request();
			string bodyContent = JsonConvert.SerializeObject(requestBody);
			request.AddParameter("application/json", bodyContent, ParameterType.RequestBody);

			var response = _webClient.Execute(request);
			(_, StatusCode? code) = Util.CheckRpcResponse(_controllerIp, response);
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

	public StatusCode ServoReset()
	{
		try
		{
			var request = new RestRequest("/rpc/controller/callReset", Method.Post);
			// 增加请求超时时间为5秒
			request.Timeout = TimeSpan.FromSeconds(5);

			// construct request body
			var requestBody = new Request();
			string bodyContent = JsonConvert.SerializeObject(requestBody);
			request.AddParameter("application/json", bodyContent, ParameterType.RequestBody);

			var response = _webClient.Execute(request);
			(_, StatusCode? code) = Util.CheckRpcResponse(_controllerIp, response);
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

	/// <summary>
	/// The stop command is sent the same way as the other calls, subject to the same 5 s timeout.
	/// </summary>
	public StatusCode Estop()
	{

		try
		{
			var request = new RestRequest("/rpc/controller/callEstop", Method.Post);
			// 增加请求超时时间为5秒
			request.Timeout = TimeSpan.FromSeconds(5);

			// construct request body
			var requestBody = new Request();
			string bodyContent = JsonConvert.SerializeObject(requestBody);
			request.AddParameter("application/json", bodyContent, ParameterType.RequestBody);

			var response = _webClient.Execute(request);
			(_, StatusCode? code) = Util.CheckRpcResponse(_controllerIp, response);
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

	/// <summary>
	/// GetSoftMode and GetOpMode use different endpoints but return the same enum, with NONE on
	/// every failure path.
	/// </summary>
	public (UserOpMode, StatusCode) GetSoftMode()
	{
		try
		{
			var request = new RestRequest("/rpc/controller/getSoftOpMode", Method.Post);
			// 增加请求超时时间为5秒
			request.Timeout = TimeSpan.FromSeconds(5);

			// construct request body
			var requestBody = new Request();
			string bodyContent = JsonConvert.SerializeObject(requestBody);
			request.AddParameter("application/json", bodyContent, ParameterType.RequestBody);

			var response = _webClient.Execute(request);
			(dynamic? data, StatusCode? code) = Util.CheckRpcResponse(_controllerIp, response);
			if (code != StatusCode.OK)
			{
				return (UserOpMode.NONE, code);
			}

			UserOpMode mode = (UserOpMode)data.param.result.data.data;

			return (mode, StatusCode.OK);
		}
		catch (Exception e)
		{
			return (UserOpMode.NONE, new StatusCode(-255, e.Message));
		}
	}

	public StatusCode SetSoftMode(UserOpMode softMode)
	{
		try
		{
			// NONE is rejected locally with -1 before any request is sent.
			if (softMode == UserOpMode.NONE)
			{
				return new StatusCode(-1, "Unsupported parameter");
			}

			var request = new RestRequest("/rpc/controller/setSoftOpMode", Method.Post);
			// 增加请求超时时间为5秒
			request.Timeout = TimeSpan.FromSeconds(5);

			// construct request body
			var requestBody = new Request<int>((int)softMode);
			// The mode goes as its integer value, wrapped twice like the LED flag.
			var requestBodyFinal = new Request<Request<int>>(requestBody);
			string bodyContent = JsonConvert.SerializeObject(requestBodyFinal);
			request.AddParameter("application/json", bodyContent, ParameterType.RequestBody);

			var response = _webClient.Execute(request);
			(_, StatusCode? code) = Util.CheckRpcResponse(_controllerIp, response);

			// The status from CheckRpcResponse is returned directly, whether OK or not.
			return code;
		}
		catch (Exception e)
		{
			return new StatusCode(-255, e.Message);
		}
	}

	public (UserOpMode, StatusCode) GetOpMode()
	{
		try
		{
			var request = new RestRequest("/rpc/controller/getUserOpMode", Method.Post);
			// 增加请求超时时间为5秒
			request.Timeout = TimeSpan.FromSeconds(5);

			// construct request body
			var requestBody = new Request();
			string bodyContent = JsonConvert.SerializeObject(requestBody);
			request.AddParameter("application/json", bodyContent, ParameterType.RequestBody);

			var response = _webClient.Execute(request);
			(dynamic? data, StatusCode? code) = Util.CheckRpcResponse(_controllerIp, response);
			if (code != StatusCode.OK)
			{
				return (UserOpMode.NONE, code);
			}

			UserOpMode mode = (UserOpMode)data.param.result.data.data;

			return (mode, StatusCode.OK);
		}
		catch (Exception e)
		{
			return (UserOpMode.NONE, new StatusCode(-255, e.Message));
		}
	}

	/// <summary>
	/// Same checks and body shape as SetSoftMode, posted to the user operation mode endpoint.
	/// </summary>
	public StatusCode SetOpMode(UserOpMode opMode)
	{
		try
		{
			if (opMode == UserOpMode.NONE)
			{
				return new StatusCode(-1, "Unsupported parameter");
			}

			var request = new RestRequest("/rpc/controller/setUserOpMode", Method.Post);
			// 增加请求超时时间为5秒
			request.Timeout = TimeSpan.FromSeconds(5);

			// construct request body
			var requestBody = new Request<int>((int)opMode);
			var requestBodyFinal = new Request<Request<int>>(requestBody);
			string bodyContent = JsonConvert.SerializeObject(requestBodyFinal);
			request.AddParameter("application/json", bodyContent, ParameterType.RequestBody);

			var response = _webClient.Execute(request);
			(_, StatusCode? code) = Util.CheckRpcResponse(_controllerIp, response);

			return code;
		}
		catch (Exception e)
		{
			return new StatusCode(-255, e.Message);
		}
	}

	// 初始化各个功能子接口
	private void InitializeFileManager()
	{
		// The file manager receives only the IP, unlike the other sub-interfaces, which receive
		// this instance.
		_files = new FileManager.FileManager(_controllerIp);
	}

	private void InitializeProgramPoses()
	{
		// Each remaining initializer passes this instance, so that sub-interface shares the REST
		// client held here.
		_programPoses = new ProgramPoses.ProgramPoses(this);
	}

	private void InitializeExecution()
	{
		_execution = new Execution.Execution(this);
	}

	private void InitializeTrajectory()
	{
		_trajectory = new Trajectory.Trajectory(this);
	}

	private void InitializeAlarm()
	{
		_alarm = new Alarm.Alarm(this);
	}

	private void InitializeJogging()
	{
		_jogging = new Jogging.Jogging(this);
	}

	private void InitializeSignals()
	{
		_signals = new Signals.Signals(this);
	}

	private void InitializeMotion()
	{
		_motion = new Motion.Motion(this);
	}

	private void InitializeRegisters()
	{
		_registers = new Registers.Registers(this);
	}
	private void InitializeCoordinateSystem()
	{
		_coordinateSystem = new CoordinateSystem.CoordinateSystem(this);
	}
	private void InitializeSubPub()
	{
		_subPub = new SubPub.SubPub(this);
	}

	#region implementation of IDisposable

	// 添加进程退出时的事件处理
	private void OnProcessExit(object? sender, EventArgs e)
	{
		// Bound in the constructor only in proxy mode, so the proxy is stopped when the host
		// process exits.
		SafeKillProxyProcess();
	}

	// 添加一个支持未处理异常的钩子来确保清理
	private void OnUnhandledException(object? sender, UnhandledExceptionEventArgs e)
	{
		// Stops the proxy on a crash as well; the handler runs while the runtime is reporting the
		// exception.
		SafeKillProxyProcess();
	}

	// 安全地终止本地代理进程
	private void SafeKillProxyProcess()
	{
		// Acts only on a proxy that is still running: it asks it to close, waits 3 s, then kills
		// it and waits 1 s more.
		if (_localProxyProc != null && !_localProxyProc.HasExited)
		{
			try
			{
				// 先尝试正常关闭
				_localProxyProc.CloseMainWindow();

				// 等待进程退出，但设置超时时间
				if (!_localProxyProc.WaitForExit(3000))
				{
					// 如果正常关闭失败，则强制终止
					_localProxyProc.Kill();
					_localProxyProc.WaitForExit(1000);
				}
			}
			catch (Exception ex)
			{
				// 输出错误信息
				Console.WriteLine($"关闭代理进程时发生错误: {ex.Message}");

				// 尝试强制终止作为最后手段
				try
				{
					// Reached when closing or waiting threw; a kill failure here is logged and not
					// rethrown.
					_localProxyProc.Kill();
				}
				catch (Exception killEx)
				{
					Console.WriteLine($"强制终止代理进程时发生错误: {killEx.Message}");
				}
			}
			finally
			{
				// Nulling the field is what lets Connect see the proxy as stopped and relaunch it.
				_localProxyProc?.Dispose();
				_localProxyProc = null;
			}
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// The disposing path clears the heartbeat flag without joining, disconnects (which stops the
	/// proxy) and detaches both AppDomain hooks; _disposed makes later calls no-ops.
	/// </summary>
	protected virtual void Dispose(bool disposing)
	{
		if (!_disposed)
		{
			if (disposing)
			{
				// 释放托管资源
				_heartbeatRunning = false;
				Disconnect();
				AppDomain.CurrentDomain.ProcessExit -= OnProcessExit;
				AppDomain.CurrentDomain.UnhandledException -= OnUnhandledException;
			}
			_disposed = true;
		}
	}

	/// <summary>
	/// The finalizer passes false, so it only marks the instance disposed and does not stop the
	/// proxy or detach the hooks.
	/// </summary>
	~Arm()
	{
		Dispose(false);
	}

	#endregion implementation of IDisposable

	#endregion Constructor and lifetime management
}
