/*
 * The enum's integer value indexes the array, so the array order must follow the numbering of
 * RegTopicType.
 */
namespace Lanvilia.IR.Types
{
    public static class RegTopicTypeExtensions
    {
        public static string GetPath(this RegTopicType state) => _paths[(int)state];
        private static readonly string[] _paths =
        {
            "R", 
            "MR", 
            "SR", 
            "PR"
        };
    }
}
