/*
 * Wraps one HttpClient bound to a base address and offers generic GET and POST calls that read a
 * JSON envelope with statusCode and param fields. T is returned only when statusCode is 1000, as
 * the Result of param deserialized into ResponseParam<T>. Both methods run two stages: transport
 * failures and non-success HTTP codes become one generic exception, then parsing and envelope
 * failures are rethrown wrapped. JsonContent builds JSON request bodies, and GetParamCollection
 * builds a query string that can be appended to an api path.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Lanvilia.IR.Types;
using System.Net;
using System.Collections.Specialized;
using System.Text;
using System.Web;

namespace Lanvilia.IR
{
    internal class HttpRequestHelper
    {
        /// <summary>
        /// Shared by every call on this instance; base address, Accept header, proxy and timeout
        /// are fixed once in the constructor.
        /// </summary>
        private readonly HttpClient _client;

        public HttpRequestHelper(string uri, IWebProxy proxy = null)
        {
            // Use a HttpClientHandler instead of the WebRequestHandler to be compatible with Mono
            var handler = new HttpClientHandler()
            {
                Proxy = proxy,
                UseProxy = proxy != null
            };

            // With proxy null, UseProxy is false and requests go direct, without falling back to
            // any system proxy.
            _client = new HttpClient(handler)
            {
                BaseAddress = new Uri(@uri)
            };

            _client.DefaultRequestHeaders
              .Accept
              .Add(new MediaTypeWithQualityHeaderValue("application/json"));

            // A request running past two minutes is cancelled by HttpClient, and the first catch
            // in each method turns that into the generic error.
            _client.Timeout = TimeSpan.FromMinutes(2);
        }

        /// <summary>
        /// Every failure surfaces as a plain Exception, so callers cannot tell transport, HTTP and
        /// server-side errors apart by type.
        /// </summary>
        public async Task<T> PostAsync<T>(string api, HttpContent httpContent)
        {
            HttpResponseMessage response;
            try
            {
                response = await _client.PostAsync(api, httpContent);

                if (!response.IsSuccessStatusCode)
                {
                    Debug.WriteLine("Error Code " + response.StatusCode + " : Message - " + response.ReasonPhrase);
                    // This throw is caught by the catch just below and replaced with an exception
                    // of the same message, so the HTTP status reaches only the debug output.
                    throw new Exception("接口返回错误");
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
                throw new Exception("接口返回错误");
            }

            // Reached only after a success status code.
            string res = await response.Content.ReadAsStringAsync();

            try
            {
                // An unparsable or non-object body throws here, and the catch below wraps it.
                var jResult = JsonConvert.DeserializeObject<JObject>(res);
                if (!jResult.TryGetValue("statusCode", out JToken valueStatusCode))
                {
                    throw new Exception("接口返回错误");
                }

                if (!jResult.TryGetValue("param", out JToken valueParam))
                {
                    throw new Exception("接口返回错误");
                }

                int statusCode = valueStatusCode.Value<int>();
                // param is turned back into JSON text so it can be deserialized a second time into
                // the target type.
                string param = valueParam.ToString();

                // For any status other than 1000 the Result text from param becomes the exception
                // message, which the outer catch then wraps again.
                if (statusCode != 1000)
                {
                    var errorParam = JsonConvert.DeserializeObject<ResponseParam<string>>(param);
                    throw new Exception(errorParam.Result);
                }

                var responseObject = JsonConvert.DeserializeObject<ResponseParam<T>>(param);
                if (responseObject == null)
                {
                    throw new Exception("接口返回错误");
                }
                var result = responseObject.Result;
                Debug.WriteLine("Status Code " + statusCode + " : Message - " + result);

                return result;
            }
             catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());

                // The new message is the full ToString of the caught exception, type name and
                // stack trace included, and the original is not kept as InnerException.
                throw new Exception(ex.ToString());
            }
        }

        /// <summary>
        /// Same flow as PostAsync but with GET; any query string must already be part of api, for
        /// example from GetParamCollection.ToQueryString.
        /// </summary>
        public async Task<T> GetAsync<T>(string api)
        {
            HttpResponseMessage response;

            try
            {
                response = await _client.GetAsync(api);

                if (!response.IsSuccessStatusCode)
                {
                    Debug.WriteLine("Error Code " + response.StatusCode + " : Message - " + response.ReasonPhrase);
                    throw new Exception("接口返回错误");
                }
            }
            catch(Exception ex)
            {
                Debug.WriteLine(ex.ToString());
                throw new Exception("接口返回错误");
            }
            
            string res = await response.Content.ReadAsStringAsync();

            try
            {
                var jResult = JsonConvert.DeserializeObject<JObject>(res);
                if (!jResult.TryGetValue("statusCode", out JToken valueStatusCode))
                {
                    throw new Exception("接口返回错误");
                }

                if (!jResult.TryGetValue("param", out JToken valueParam))
                {
                    throw new Exception("接口返回错误");
                }

                int statusCode = valueStatusCode.Value<int>();
                string param = valueParam.ToString();

                if (statusCode != 1000)
                {
                    var errorParam = JsonConvert.DeserializeObject<ResponseParam<string>>(param);
                    throw new Exception(errorParam.Result);
                }

                // A param of null deserializes to null and is rejected here.
                var responseObject = JsonConvert.DeserializeObject<ResponseParam<T>>(param);
                if (responseObject == null)
                {
                    throw new Exception("接口返回错误");
                }
                var result = responseObject.Result;
                Debug.WriteLine("Status Code " + statusCode + " : Message - " + result);

                return result;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
                throw new Exception(ex.ToString());
            }
        }
    }

    public class JsonContent : StringContent
    {
        /// <summary>
        /// Serializes obj with default Json.NET settings into a UTF-8 body typed application/json;
        /// a null obj gives the body null.
        /// </summary>
        public JsonContent(Object obj) : base(JsonConvert.SerializeObject(obj), System.Text.Encoding.UTF8, "application/json")
        { }
    }

    public class GetParamCollection : NameValueCollection
    {
        public string ToQueryString()
        {
            // Each value of a multi-valued key becomes its own pair, and keys and values are
            // URL-encoded, so a=x y and a=z give ?a=x+y&a=z.
            var array = (from key in AllKeys
                         from value in GetValues(key)
                         select string.Format("{0}={1}", HttpUtility.UrlEncode(key), HttpUtility.UrlEncode(value)))
                .ToArray();
            // An empty collection still yields a lone question mark.
            return "?" + string.Join("&", array);
        }
    }


}
