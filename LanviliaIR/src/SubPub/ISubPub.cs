using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using Lanvilia.IR.Types;

namespace Lanvilia.IR.SubPub
{
	/// <summary>
	/// Call Connect before subscribing and receiving. The frequency defaults to 200. Received
	/// messages are delivered as string-keyed dictionaries, either through a callback or by polling
	/// Receive.
	/// </summary>
	public interface ISubPub
	{
		/// <summary>
		/// 建立连接
		/// </summary>
		Task Connect();

		/// <summary>
		/// 断开连接
		/// </summary>
		Task Disconnect();

		/// <summary>
		/// 订阅机器人数据
		/// </summary>
		/// <param name="topicTypes"></param>
		/// <param name="frequency"></param>
		Task SubscribeStatus(RobotTopicType[] topicTypes, int frequency=200);

		/// <summary>
		/// 订阅寄存器数据
		/// </summary>
		/// <param name="regType"></param>
		/// <param name="regIds"></param>
		/// <param name="frequency"></param>
		Task SubscribeRegister(RegTopicType regType, int[] regIds, int frequency=200);

		/// <summary>
		/// 订阅IO数据
		/// </summary>
		/// <param name="ioList"></param>
		/// <param name="frequency"></param>
		Task SubscribeIO((IOTopicType, int)[] ioList, int frequency=200);


		/// <summary>
		/// 开始接收订阅节点上传数据
        /// </summary>
        /// <param name="onMessageReceived"></param>
        /// <returns></returns>
        Task StartReceiving(Func<Dictionary<string, object>, Task> onMessageReceived);

		/// <summary>
		/// 非回调接收
		/// </summary>
		/// <returns></returns>
		Task<Dictionary<string, object>> Receive();
	}
}
