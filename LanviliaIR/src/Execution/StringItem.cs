namespace Lanvilia.IR.Execution
{
    /// <summary>
    /// Creates a JSON object that contains a string type field. Refer to this class to create an object named "element".
    /// This object will be used as an argument in the protocol POST function
    /// </summary>
    public class StringItem
    {
        /// <summary>
        /// The lower-case name is kept because it is serialized as the JSON key "data".
        /// </summary>
        public string data { get; set; }

        public StringItem(string str)
        {
            data = str;
        }
    }
}
