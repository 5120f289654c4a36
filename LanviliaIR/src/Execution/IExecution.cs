using System.Collections.Generic;
using Lanvilia.IR.BasScript;

namespace Lanvilia.IR.Execution
{
	/// <summary>
	/// When programName is null, Pause, Resume and Stop act on whichever program is running now.
	/// AllRunningPrograms returns the name of each running program mapped to an integer value.
	/// </summary>
	public interface IExecution
	{
		/// <summary>
		/// 程序启动指令
		/// </summary>
		/// <returns></returns>
		StatusCode Start(string programName);

		/// <summary>
		/// 程序暂停
		/// </summary>
		/// <returns></returns>
		StatusCode Pause(string programName=null);

		/// <summary>
		/// 程序继续
		/// </summary>
		/// <returns></returns>
		StatusCode Resume(string programName=null);

		/// <summary>
		/// 中断程序执行
		/// </summary>
		StatusCode Stop(string programName=null);

		/// <summary>
		/// 获取所有运行程序
		/// </summary>
		(Dictionary<string,int> RunningPrograms,StatusCode state) AllRunningPrograms();


		/// <summary>
		/// 执行BAS指令,单条
		/// </summary>
		/// <param name="script"></param>
		/// <returns></returns>
		StatusCode ExecuteBasScript(BasScript.BasScript script);

	}
}
