using Lanvilia.IR.Types;

namespace Lanvilia.IR.Registers
{
	/// <summary>
	/// Register kinds are R for real, PR for pose, MR for integer and SR for string. MH and MI are
	/// Modbus holding and input registers. Write updates an existing register and Add creates a new
	/// one. MH and MI have no Add or Delete.
	/// </summary>
	public interface IRegisters
	{
		/// <summary>
		/// 读取机器人实数寄存器
		/// </summary>
		/// <param name="index"></param>
		(double value, StatusCode code) Read_R(int index);

		/// <summary>
		/// 写机器人实数寄存器
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		/// <param name="name"></param>
		/// <param name="comment"></param>
		StatusCode Write_R(int index, double value, string name="", string comment = "");


		/// <summary>
		/// 添加实数寄存器
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		/// <param name="name"></param>
		/// <param name="comment"></param>
		StatusCode Add_R(int index, double value, string name="", string comment = "");


		/// <summary>
		/// 删除实数寄存器
		/// </summary>
		/// <param name="index"></param>
		StatusCode Delete_R(int index);


		/// <summary>
		/// 读取机器人位姿寄存器
		/// </summary>
		/// <param name="index"></param>
		(PoseRegister,StatusCode) Read_PR(int index);

		/// <summary>
		/// 写机器人位姿寄存器
		/// </summary>
		/// <param name="pose"></param>
		StatusCode Write_PR(PoseRegister pose);


		/// <summary>
		/// 添加位姿寄存器
		/// </summary>
		/// <param name="pose"></param>
		StatusCode Add_PR(PoseRegister pose);

		/// <summary>
		/// 删除位姿寄存器
		/// </summary>
		/// <param name="index"></param>
		StatusCode Delete_PR(int index);


		/// <summary>
		/// 读机器人整数寄存器
		/// </summary>
		/// <param name="index"></param>
		(int,StatusCode) Read_MR(int index);

		/// <summary>
		/// 写机器人整数寄存器
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		/// <param name="name"></param>
		/// <param name="comment"></param>
		StatusCode Write_MR(int index, int value, string name="", string comment = "");

		/// <summary>
		/// 添加整数寄存器
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		/// <param name="name"></param>
		/// <param name="comment"></param>
		StatusCode Add_MR(int index, int value, string name="", string comment = "");

		/// <summary>
		/// 删除整数寄存器
		/// </summary>
		/// <param name="index"></param>
		StatusCode Delete_MR(int index);


		/// <summary>
		/// 读机器人字符串寄存器
		/// </summary>
		/// <param name="index"></param>
		(string, StatusCode) Read_SR(int index);

		/// <summary>
		/// 写机器人字符串寄存器
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		/// <param name="name"></param>
		/// <param name="comment"></param>
		StatusCode Write_SR(int index, string value, string name = "", string comment = "");

		/// <summary>
		/// 添加字符寄存器
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		/// <param name="name"></param>
		/// <param name="comment"></param>
		StatusCode Add_SR(int index, string value, string name = "", string comment = "");

		/// <summary>
		/// 删除字符寄存器
		/// </summary>
		/// <param name="index"></param>
		StatusCode Delete_SR(int index);

		/// <summary>
		/// 读机器人Modbus整数保持寄存器
		/// </summary>
		/// <param name="index"></param>
		(int value, StatusCode code) Read_MH(int index);

		/// <summary>
		/// 写机器人Modbus整数保持寄存器
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
	    StatusCode Write_MH(int index, int value);

		/// <summary>
		/// 读机器人Modbus整数输入寄存器
		/// </summary>
		/// <param name="index"></param>
		(int value, StatusCode code) Read_MI(int index);

		/// <summary>
		/// 写机器人Modbus整数输入寄存器
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		StatusCode Write_MI(int index, int value);
	}
}
