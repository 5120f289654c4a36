/*
 * Wraps a controller's HTTP APIs behind methods that return a result plus a StatusCode instead of
 * throwing. Two clients are built once from the controller address: port 5615 serves extension
 * listing, lookup and toggling, and port 5616 serves named service commands. Each method sends a
 * GET, parses the JSON body as dynamic, and maps any failure (HTTP error, non-1000 body status or
 * exception) to code -255 with a message. For the extension endpoints, the payload lives under
 * param.result.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;

namespace Lanvilia.IR.Extension
{
    public class Extension : IExtension
    {
        private string _controllerIP;
        /// <summary>
        /// Used by GetList, Get and Toggle on port 5615, while _easyServerClient on port 5616 is
        /// used only by CallService.
        /// </summary>
        private readonly RestClient _extensionClient;
        private readonly RestClient _easyServerClient;

        public Extension (string controllerIP)
        {
            _controllerIP = controllerIP;
            _extensionClient = new RestClient("http://" + _controllerIP + ":5615");
            _easyServerClient = new RestClient("http://" + _controllerIP + ":5616");
        }
        public (List<ExtensionInfo>, StatusCode) GetList()
        {
            try
            {
                RestRequest restRequest = new RestRequest("/extensions", Method.Get);
                var response = _extensionClient.Execute(restRequest);

                if (response.IsSuccessful)
                {
                    dynamic jsonObj = JsonConvert.DeserializeObject(response.Content);
                    // A body without statusCode yields 0, which fails the 1000 check below and is
                    // reported as an error.
                    int statusCode = jsonObj?.statusCode ?? 0;
                    // When statusCode is not 1000, param.result carries the error text that
                    // becomes the StatusCode message.
                    string message = jsonObj?.param.result?.ToString();

                    if (statusCode != 1000)
                        return (null, new StatusCode(-255, message));

                    List<ExtensionInfo> extensions = new List<ExtensionInfo>();

                    // Each element of param.result becomes one ExtensionInfo, so an empty array
                    // gives an empty list with OK.
                    foreach(var item in jsonObj?.param?.result)
                    {
                        ExtensionInfo extensionInfo = new ExtensionInfo(item);

                        extensions.Add(extensionInfo);
                    };

                    return (extensions, StatusCode.OK);
                }
                else
                {
                    // This branch covers any response RestSharp does not count as successful,
                    // including transport failures, and reports only a fixed message.
                    return (null, new StatusCode(-255, "Get Extension List Failed"));
                }
            }
            catch(Exception ex)
            {
                // Parse errors and exceptions from ExtensionInfo construction end up here with the
                // exception's message.
                return (null, new StatusCode(-255, ex.Message));
            }
        }

        public (ExtensionInfo, StatusCode) Get(string name)
        {
            try
            {
                // The name is appended to the path without escaping.
                RestRequest restRequest = new RestRequest("/extension/" + name, Method.Get);
                var response = _extensionClient.Execute(restRequest);

                if (response.IsSuccessful)
                {
                    dynamic jsonObj = JsonConvert.DeserializeObject(response.Content);
                    int statusCode = jsonObj?.statusCode ?? 0;
                    string message = jsonObj?.param.result?.ToString();

                    if (statusCode != 1000)
                        return (null, new StatusCode(-255, message));

                    // Unlike GetList, param.result is a single object handed directly to
                    // ExtensionInfo.
                    dynamic param = jsonObj?.param?.result;
                    ExtensionInfo extension = new ExtensionInfo(param);

                    return (extension, StatusCode.OK);
                }
                else
                {
                    return (null, new StatusCode(-255, "Get Extension Failed"));
                }
            }
            catch(Exception ex)
            {
                return (null, new StatusCode(-255, ex.Message));
            }
        }

        public StatusCode Toggle(string name)
        {
            try
            {
                RestRequest restRequest = new RestRequest("/extension/" + name + "/toggle", Method.Get);
                // This gives three minutes, a much longer wait for a toggle to finish than the
                // other calls set.
                restRequest.Timeout = new TimeSpan(0, 3, 0);
                var response = _extensionClient.Execute(restRequest);

                if (response.IsSuccessful)
                {
                    dynamic jsonObj = JsonConvert.DeserializeObject(response.Content);
                    int statusCode = jsonObj?.statusCode ?? 0;
                    string message = jsonObj?.param.result?.ToString();

                    if (statusCode != 1000)
                        return new StatusCode(-255, message);

                    // Only statusCode is checked, and the rest of the body is ignored on success.
                    return StatusCode.OK;
                }
                else
                {
                    return new StatusCode(-255, "Get Extension Failed");
                }
            }
            catch(Exception ex)
            {
                return new StatusCode(-255, ex.Message);
            }
        }

        public (dynamic, StatusCode) CallService(string name, string command, Dictionary<string, dynamic> param)
        {
            try
            {
                // For example, name "tv", command "power" and param {"level": 3} give GET
                // /tv/power?level=3, with each value sent through ToString.
                RestRequest restRequest = new RestRequest("/" + name + "/" + command, Method.Get);
                foreach (KeyValuePair<string, object> item in param)
                    restRequest.AddQueryParameter(item.Key, item.Value.ToString());

                var response = _easyServerClient.Execute(restRequest);

                if (response.IsSuccessful)
                {
                    dynamic jsonObj = JsonConvert.DeserializeObject(response.Content);


                    // This returns only the result field of the body: a scalar as its value, an
                    // object or array as it is. No statusCode is checked here, so any HTTP
                    // success counts as OK.
                    return (jsonObj?.result is Newtonsoft.Json.Linq.JValue value ? value.Value : jsonObj?.result, StatusCode.OK);
                }
                else
                {
                    // A status code of 0 means no HTTP response arrived, so RestSharp's error
                    // message is used; otherwise the server's body text becomes the message.
                    if(response.StatusCode == 0)
                        return (null, new StatusCode(-255, response.ErrorMessage));
                    else
                        return (null, new StatusCode(-255, response.Content));
                }
            }
            catch (Exception ex)
            {
                return (null, new StatusCode(-255, ex.Message));
            }
        }

    }
}
