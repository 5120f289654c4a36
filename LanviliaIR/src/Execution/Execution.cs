/*
 * Controls programs on a controller's interpreter through POST requests sent with the controller's
 * RestClient. Each public method builds a request with a five-second timeout, serializes its
 * payload with Newtonsoft.Json and sends it. It then passes the response to Util.CheckRpcResponse
 * and returns that status, or OK. Pause, Resume and Stop target a thread ID; when given a name,
 * they first look it up through AllRunningPrograms, which costs an extra status request.
 * Exceptions are caught and turned into a StatusCode of -255 carrying the exception message.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;

namespace Lanvilia.IR.Execution
{
    /// <summary>
    /// Execution controls the running state of the program
    /// </summary>
    public class Execution : IExecution
    {
        private string _controllerIP;
        private RestClient _webClient;
        /// <summary>
        /// Replaced by each name lookup with the latest running-program snapshot, or with null when
        /// that query failed. It is only read right after being set in getIdByProgName.
        /// </summary>
        private Dictionary<string, int> _programList;

        /// <summary>
        /// Constructor, it initializes the arguments for use by the function
        /// </summary>
        /// <param name="controller">The object includes the IP address and RestClient object to act as an Execution</param>
        public Execution(Arm controller)
        {
            // The client comes from the Arm object, so requests to the relative /rpc paths use
            // whatever base address and settings that client has.
            _controllerIP = controller.ControllerIP;
            _webClient = controller.WebClient;
        }

        /// <summary>
        /// Start a program execution
        /// </summary>
        /// <param name="programName">Program Name</param>
        /// <returns>The result of the executed code.</returns>
        public StatusCode Start(string programName)
        {
            try
            {
                var request = new RestRequest("/rpc/interpreter/start", Method.Post)
                {Timeout = TimeSpan.FromSeconds(5)};
                // The program name is wrapped in Request twice. This is the same two-level nesting
                // that Pause, Resume, Stop and ExecuteBasScript use for their payloads.
                var dataItem = new Request<string>(programName);
                var apiItem = new Request<Request<string>>(dataItem);
                var json = JsonConvert.SerializeObject(apiItem);
                request.AddParameter("application/json", json, ParameterType.RequestBody);
                var response = _webClient.Execute(request);
                // Only the status matters here; the returned data is not used.
                var(data, status) = Util.CheckRpcResponse(_controllerIP, response);
                if (status != StatusCode.OK)
                {
                    return status;
                }

                return StatusCode.OK;
            }
            catch (Exception e)
            {
                // Network, serialization and other errors end here as code -255 with the exception
                // text. Every public method uses this same mapping.
                return new StatusCode(-255, e.Message);
            }
        }

        /// <summary>
        /// Pause a running program
        /// </summary>
        /// <param name="programName">Program Name</param>
        /// <returns>The result of the executed code.</returns>
        public StatusCode Pause(string programName = null)
        {
            try
            {
                int id = 0; // Id 0 (Main Program) by default
                if (!string.IsNullOrEmpty(programName))
                {
                    // A named program is resolved to its thread ID among the programs running
                    // right now. A name that is not running makes the dictionary lookup throw, and
                    // the catch below turns that into -255.
                    var(getId, idStatus) = getIdByProgName(programName);
                    id = getId;
                    if (idStatus != StatusCode.OK)
                    {
                        return idStatus;
                    }
                }

                var request = new RestRequest("/rpc/interpreter/pause", Method.Post)
                {Timeout = TimeSpan.FromSeconds(5)};
                var dataItem = new Request<int>(id);
                var apiItem = new Request<Request<int>>(dataItem);
                var json = JsonConvert.SerializeObject(apiItem);
                request.AddParameter("application/json", json, ParameterType.RequestBody);
                var response = _webClient.Execute(request);
                var(data, status) = Util.CheckRpcResponse(_controllerIP, response);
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
        /// Resume a paused program interpreter
        /// </summary>
        /// <param name="programName">Program Name</param>
        /// <returns>The result of the executed code.</returns>
        public StatusCode Resume(string programName = null)
        {
            try
            {
                int id = 0; // Id 0 (Main Program) by default
                if (!string.IsNullOrEmpty(programName))
                {
                    // This is the same lookup as in Pause; with no name, the request targets ID 0.
                    var(getId, idStatus) = getIdByProgName(programName);
                    id = getId;
                    if (idStatus != StatusCode.OK)
                    {
                        return idStatus;
                    }
                }

                var request = new RestRequest("/rpc/interpreter/resume", Method.Post)
                {Timeout = TimeSpan.FromSeconds(5)};
                var dataItem = new Request<int>(id);
                var apiItem = new Request<Request<int>>(dataItem);
                var json = JsonConvert.SerializeObject(apiItem);
                request.AddParameter("application/json", json, ParameterType.RequestBody);
                var response = _webClient.Execute(request);
                var(data, status) = Util.CheckRpcResponse(_controllerIP, response);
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
        /// Stop a running program
        /// </summary>
        /// <param name="programName">Program Name</param>
        /// <returns>The result of the executed code.</returns>
        public StatusCode Stop(string programName = null)
        {
            try
            {
                int id = 0; // Id 0 (Main Program) by default
                if (!string.IsNullOrEmpty(programName))
                {
                    var(getId, idStatus) = getIdByProgName(programName);
                    id = getId;
                    if (idStatus != StatusCode.OK)
                    {
                        return idStatus;
                    }
                }

                // Stop posts to the abort endpoint; otherwise the request matches Pause and
                // Resume.
                var request = new RestRequest("/rpc/interpreter/abort", Method.Post)
                {Timeout = TimeSpan.FromSeconds(5)};
                var dataItem = new Request<int>(id);
                var apiItem = new Request<Request<int>>(dataItem);
                var json = JsonConvert.SerializeObject(apiItem);
                request.AddParameter("application/json", json, ParameterType.RequestBody);
                var response = _webClient.Execute(request);
                var(data, status) = Util.CheckRpcResponse(_controllerIP, response);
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
        /// Returns all the running programs with program name and it's TID.
        /// </summary>
        /// <returns>Returns all running programs as Dictionary(Program Name, Thread ID).</returns>
        public(Dictionary<string, int>, StatusCode) AllRunningPrograms()
        {
            try
            {
                var request = new RestRequest("/rpc/interpreter/getInterpreterStatus", Method.Post)
                {Timeout = TimeSpan.FromSeconds(5)};
                // The status query sends one empty Request rather than the two-level wrapper the
                // other calls use.
                Request emptyItem = new Request();
                var json = JsonConvert.SerializeObject(emptyItem);
                request.AddParameter("application/json", json, ParameterType.RequestBody);
                var response = _webClient.Execute(request);
                var(data, status) = Util.CheckRpcResponse(_controllerIP, response);

                if (status != StatusCode.OK)
                {
                    return (null, status);
                }

                Dictionary<string, int> output = new Dictionary<string, int>();

                // A missing interpreter_status list is reported as ProgramNotFound rather than as
                // an empty dictionary. A name lookup therefore stops with that status.
                if (data.param.result.data.interpreter_status == null)
                {
                    return (null, StatusCode.ProgramNotFound);
                }

                foreach (var item in data.param.result.data.interpreter_status)
                {
                    // Each entry's program_name and thread_id are cast from the response data. A
                    // repeated program name makes Add throw, so the whole call returns -255
                    // instead of a partial dictionary. For example, entries (main, 0) and (sub, 3)
                    // give {main: 0, sub: 3}.
                    var progName = (string)item.program_name;
                    var threadId = (int)item.thread_id;
                    output.Add(progName, threadId);
                }

                return (output, StatusCode.OK);
            }
            catch (Exception e)
            {
                return (null, new StatusCode(-255, e.Message));
            }
        }

        /// <summary>
        /// Fetches the running programs on every call, so the ID reflects the controller's state at
        /// that moment. On failure it returns -1 with the failing status, and callers return that
        /// status before any request uses the -1.
        /// </summary>
        private(int, StatusCode)getIdByProgName(string progName)
        {
            var(programList, status) = AllRunningPrograms();
            _programList = programList;

            if (status != StatusCode.OK)
            {
                return (-1, status);
            }

            // Throws KeyNotFoundException when progName is not among the running programs.
            return (_programList[progName], StatusCode.OK);
        }

        /// <summary>
        /// Starts executing the commands inList
        /// </summary>
        /// <param name="script">Scripts that can be used as BasScript type.</param>
        /// <returns>Result of executed code.</returns>
        public StatusCode ExecuteBasScript(BasScript.BasScript script)
        {
            try
            {
                // The script is sent with RETURN and END appended to the lines sent, not to the
                // caller's content list, so the same script can be sent again.
                List<StringItem> listItem = new List<StringItem>();
                // A null content list makes this loop throw, which is returned as -255.
                foreach (string s in script.content)
                {
                    listItem.Add(new StringItem(s));
                }
                // A script with lines a and b is sent as a, b, RETURN, END.
                listItem.Add(new StringItem("RETURN"));
                listItem.Add(new StringItem("END"));

                var request = new RestRequest("/rpc/interpreter/execute", Method.Post)
                {Timeout = TimeSpan.FromSeconds(5)};
                var dataItem = new Request<List<StringItem>>(listItem);
                var apiItem = new Request<Request<List<StringItem>>>(dataItem);
                var json = JsonConvert.SerializeObject(apiItem);
                request.AddParameter("application/json", json, ParameterType.RequestBody);
                var response = _webClient.Execute(request);
                var(data, status) = Util.CheckRpcResponse(_controllerIP, response);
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
    }
}
