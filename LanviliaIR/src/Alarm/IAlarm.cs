/*
 * Alarm access that pairs each result with a StatusCode: the top alarm, all active alarms (in
 * Chinese unless another LanguageType is given), and a reset.
 */
using System.Collections.Generic;
using Lanvilia.IR.Types;

namespace Lanvilia.IR.Alarm
{
    public interface IAlarm
    {
        (string data, StatusCode code) GetTopAlarm();
        (List<string> data, StatusCode code) GetAllActiveAlarms(LanguageType language = LanguageType.Chinese);
        StatusCode ResetAlarms();
    }
}
