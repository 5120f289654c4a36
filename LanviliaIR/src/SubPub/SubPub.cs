/*
 * Manages one WebSocket connection to the controller for topic subscriptions. Connect opens it at
 * the host and port of the Arm's REST base URL, and the Subscribe methods send add-topic commands
 * through Send. Incoming messages are read either continuously by StartReceiving or one at a time
 * by Receive. ClientWebSocket allows only one pending receive, so these two should not run
 * together. _isConnected is set by Connect and cleared by Disconnect or by a server close frame.
 */
using Lanvilia.IR.Types;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Lanvilia.IR.SubPub
{
    public class SubPub : ISubPub
    {
        private readonly Arm _client;
        private string _controllerIP;
        private ClientWebSocket _webSocket;
        /// <summary>
        /// Keeps Connect from connecting twice and, together with the socket state, keeps the
        /// receive loop running.
        /// </summary>
        private bool _isConnected = false;

        public SubPub(Arm controller)
        {
            _client = controller;
            _controllerIP = controller.ControllerIP;
            _webSocket = new ClientWebSocket();
        }

        /// <summary>
        /// Only the host and port of the base URL are kept. The scheme is always ws and the path is
        /// always /ws, so an https base URL still yields plain ws.
        /// </summary>
        public async Task Connect()
        {
            if (!_isConnected)
            {
                var baseUri = _client.WebClient.Options.BaseUrl;
                var wsUri = new Uri($"ws://{baseUri.Host}:{baseUri.Port}/ws");
                await _webSocket.ConnectAsync(wsUri, CancellationToken.None);
                _isConnected = true;
                Console.WriteLine($"[连接成功] {wsUri}");
            }
        }

        public async Task Disconnect()
        {
            // The close handshake completes here, waiting for the server's close frame, so it
            // also ends when no receive loop is running, as with polling Receive.
            if (_isConnected && _webSocket.State == WebSocketState.Open)
            {
                await _webSocket.CloseAsync(WebSocketCloseStatus.NormalClosure, "Client initiated close", CancellationToken.None);
                _isConnected = false;
                Console.WriteLine("[连接断开]");
            }
        }

        public async Task SubscribeStatus(RobotTopicType[] topicTypes, int frequency = 200)
        {
            var subPaths = new List<string>();
            foreach (var topicType in topicTypes)
            {
                subPaths.Add(topicType.GetPath());
            }

            // The request id is a fresh Guid hash masked to its low 24 bits, so it is non-negative
            // and at most 16777215. It is neither stored nor returned.
            int id = Guid.NewGuid().GetHashCode() & 0xFFFFFF;
            var param = new
            {
                id = id,
                frequency = frequency,
                subPaths = subPaths.ToArray()
            };

            // Send throws InvalidOperationException if Connect has not opened the socket yet; the
            // same holds for the other Subscribe methods.
            await Send(_webSocket, "addTopic", param);
        }

        public async Task SubscribeRegister(RegTopicType regType, int[] regIds, int frequency = 200)
        {
            int id = Guid.NewGuid().GetHashCode() & 0xFFFFFF;
            var param = new
            {
                id,
                frequency,
                subPath = regType.GetPath(),
                regIds
            };

            await Send(_webSocket, "addRegTopic", param);
        }

        public async Task SubscribeIO((IOTopicType, int)[] ioList, int frequency = 200)
        {
            int id = Guid.NewGuid().GetHashCode() & 0xFFFFFF;
            // Each (topic, number) pair is sent as an object {subPath, ioNum}.
            var param = new
            {
                id,
                frequency,
                ioList = ioList.Select(x => new { subPath = x.Item1.GetPath(), ioNum = x.Item2 }).ToArray()
            };

            await Send(_webSocket, "addIoTopic", param);
        }

        /// <summary>
        /// Runs until the server closes, Disconnect clears the flag, or an error occurs. Errors are
        /// only written to debug output, and the task then completes normally. An exception from
        /// onMessageReceived other than JsonException also ends the loop this way.
        /// </summary>
        public async Task StartReceiving(Func<Dictionary<string, object>, Task> onMessageReceived)
        {
            if (!_isConnected || _webSocket.State != WebSocketState.Open)
                throw new InvalidOperationException("WebSocket未连接，请先调用Connect方法");

            // One 16 KB buffer is reused for every fragment, and the MemoryStream collects
            // fragments until EndOfMessage, so a message longer than the buffer still arrives
            // whole.
            var buffer = new ArraySegment<byte>(new byte[16384]);

            try
            {
                while (_webSocket.State == WebSocketState.Open && _isConnected)
                {
                    using (var ms = new MemoryStream())
                    {
                        WebSocketReceiveResult result;
                        do
                        {
                            result = await _webSocket.ReceiveAsync(buffer, CancellationToken.None);
                            // On a close frame the client answers the close and clears the flag.
                            // The break leaves result as a Close message, so nothing is parsed and
                            // the outer loop ends.
                            if (result.MessageType == WebSocketMessageType.Close)
                            {
                                await _webSocket.CloseAsync(WebSocketCloseStatus.NormalClosure, "Closing", CancellationToken.None);
                                _isConnected = false;
                                break;
                            }
                            ms.Write(buffer.Array, buffer.Offset, result.Count);
                        } while (!result.EndOfMessage);

                        // Binary messages are dropped without notice.
                        if (result.MessageType == WebSocketMessageType.Text)
                        {
                            ms.Seek(0, SeekOrigin.Begin);
                            using (var sr = new StreamReader(ms, Encoding.UTF8))
                            {
                                string json = await sr.ReadToEndAsync();
                                Debug.WriteLine($"[接收] {json}");

                                try
                                {
                                    // Nested objects arrive as Newtonsoft JObject or JArray values
                                    // inside the dictionary. A JSON error skips only this message.
                                    var dict = JsonConvert.DeserializeObject<Dictionary<string, object>>(json);
                                    await onMessageReceived(dict);
                                }
                                catch (JsonException ex)
                                {
                                    Debug.WriteLine($"JSON解析异常: {ex.Message}");
                                }
                            }
                        }
                    }
                }
            }
            catch (WebSocketException ex)
            {
                Debug.WriteLine($"WebSocket异常: {ex.Message}");
            }
            catch (System.Exception ex)
            {
                Debug.WriteLine($"接收消息时发生错误: {ex.Message}");
            }
        }

        /// <summary>
        /// Reads exactly one message and reports each failure as InvalidOperationException: a
        /// server close, a non-text message, or JSON that fails to parse.
        /// </summary>
        public async Task<Dictionary<string, object>> Receive()
        {
            if (!_isConnected || _webSocket.State != WebSocketState.Open)
                throw new InvalidOperationException("WebSocket 未连接");

            var buffer = new ArraySegment<byte>(new byte[16384]);
            using (var ms = new MemoryStream())
            {
                WebSocketReceiveResult result;
                do
                {
                    result = await _webSocket.ReceiveAsync(buffer, CancellationToken.None);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        await _webSocket.CloseAsync(WebSocketCloseStatus.NormalClosure, "Closing", CancellationToken.None);
                        _isConnected = false;
                        throw new InvalidOperationException("服务器关闭连接");
                    }
                    ms.Write(buffer.Array, buffer.Offset, result.Count);
                } while (!result.EndOfMessage);

                if (result.MessageType != WebSocketMessageType.Text)
                    throw new InvalidOperationException("收到非文本消息");

                ms.Seek(0, SeekOrigin.Begin);
                using (var sr = new StreamReader(ms, Encoding.UTF8))
                {
                    string json = await sr.ReadToEndAsync();
                    try
                    {
                        return JsonConvert.DeserializeObject<Dictionary<string, object>>(json);
                    }
                    catch (JsonException ex)
                    {
                        throw new InvalidOperationException($"JSON 解析失败: {ex.Message}");
                    }
                }
            }
        }

        /// <summary>
        /// Wraps the arguments as {"cmd": cmd, "param": param} and sends them as one complete UTF-8
        /// text frame.
        /// </summary>
        private static async Task Send(ClientWebSocket ws, string cmd, object param)
        {
            if (ws.State != WebSocketState.Open)
            {
                throw new InvalidOperationException("WebSocket连接未打开");
            }

            var dto = new
            {
                cmd = cmd,
                param = param
            };

            string json = JsonConvert.SerializeObject(dto);
            byte[] bytes = Encoding.UTF8.GetBytes(json);
            await ws.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None);
        }
    }
}
