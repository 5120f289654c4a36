using Lanvilia.IR.Types;

namespace Lanvilia.IR.Signals
{
	/// <summary>
	/// Values are read and written as integers regardless of the signal type. Unsupported types
	/// return UNSUPPORTED_SIGNALTYPE.
	/// </summary>
	public interface ISignals
	{
		/// <summary>
		/// 读取IO
		/// </summary>
		/// <param name="type"></param>
		/// <param name="index"></param>
		(int,StatusCode) Read(SignalType type, int index);

		/// <summary>
		/// 写IO
		/// </summary>
		/// <param name="type"></param>
		/// <param name="index"></param>
		/// <param name="value"></param>
		StatusCode Write(SignalType type, int index, int value);
		
	}

}
