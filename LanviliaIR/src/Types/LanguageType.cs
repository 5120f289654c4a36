/*
 * Alarm text language, where Chinese is 0 and the default for GetAllActiveAlarms.
 */
namespace Lanvilia.IR.Types
{
    public enum LanguageType
    {
        Chinese, English
    }
}
