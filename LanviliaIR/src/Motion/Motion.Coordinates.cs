/*
 * Reads and sets the robot controller's coordinate settings through JSON-RPC POST calls. Each call
 * has a 5-second timeout, sends its argument wrapped as {"data":{"data":...}} through the shared
 * _webClient, and has Util.CheckRpcResponse check the reply along with _controllerIP. Errors come
 * back as a StatusCode and are not thrown, and any exception becomes code -255 carrying the
 * exception message.
 */
using System;
using System.Collections.Generic;
using Lanvilia.IR.Types;
using Newtonsoft.Json;
using RestSharp;

namespace Lanvilia.IR.Motion
{
	public partial class Motion : IMotion
	{
		/// <summary>
		/// On failure the returned id is -255, so callers must check the StatusCode before using
		/// the number.
		/// </summary>
		public (int, StatusCode) GetUF()
		{
			try
			{
				RestRequest request = new RestRequest("/rpc/motion_control/axis_group/getUserCoordId", Method.Post);
				request.Timeout = TimeSpan.FromSeconds(5);
				// The constant 1 is the only argument sent here; SetTCS sends the same 1 as the
				// first list element.
				var param = new
				{
					data = 1
				};
				var sendObj = new
				{
					data = param
				};

				string body = JsonConvert.SerializeObject(sendObj);
				request.AddParameter("application/json", body, ParameterType.RequestBody);
				var response = _webClient.Execute(request); // http
				(dynamic data1, StatusCode statusCode) = Util.CheckRpcResponse(_controllerIP, response);
				if (statusCode != StatusCode.OK)
				{
					return (-255, statusCode);
				}

				// Read dynamically; if the reply lacks this path the runtime binder throws and the
				// catch returns -255.
				int result = data1.param.result.data.data;
				return (result, StatusCode.OK);
			}
			catch (Exception ex)
			{
				return (-255, new StatusCode(-255, ex.Message));
			}
		}

		public StatusCode SetTCS(TCSType value)
		{
			try
			{
				RestRequest request = new RestRequest("/rpc/motion_control/axis_group/setCoordinate", Method.Post);
				request.Timeout = TimeSpan.FromSeconds(5);
				// A TCSType whose integer value is 2 serializes as {"data":{"data":[1,2]}}.
				var param = new
				{
					data = new List<int> {
						1,
						(int)value
					}
				};
				var sendObj = new
				{
					data = param
				};

				string body = JsonConvert.SerializeObject(sendObj);
				request.AddParameter("application/json", body, ParameterType.RequestBody);
				var response = _webClient.Execute(request); // http
				var (data1, statusCode) = Util.CheckRpcResponse(_controllerIP, response);
				if (statusCode != StatusCode.OK)
				{
					return statusCode;
				}

				return StatusCode.OK;
			}
			catch (Exception ex)
			{
				return new StatusCode(-255, ex.Message);
			}
		}

		public (TCSType, StatusCode) GetTCS()
		{
			try
			{
				RestRequest request = new RestRequest("/rpc/motion_control/axis_group/getCoordinate", Method.Post);
				request.Timeout = TimeSpan.FromSeconds(5);
				var param = new
				{
					data = 1
				};
				var sendObj = new
				{
					data = param
				};

				string body = JsonConvert.SerializeObject(sendObj);
				request.AddParameter("application/json", body, ParameterType.RequestBody);
				var response = _webClient.Execute(request); // http
				(dynamic data1, StatusCode statusCode) = Util.CheckRpcResponse(_controllerIP, response);
				if (statusCode != StatusCode.OK)
				{
					// WRONG_TYPE marks a failed read, both here and when an exception is caught.
					return (TCSType.WRONG_TYPE, statusCode);
				}

				TCSType result = (TCSType)data1.param.result.data.data;
				return (result, StatusCode.OK);
			}
			catch (Exception ex)
			{
				return (TCSType.WRONG_TYPE, new StatusCode(-255, ex.Message));
			}
		}
	}
}
