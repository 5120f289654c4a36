namespace Lanvilia.IR.Motion
{
    /// <summary>
    /// This is mass center position(m)
    /// </summary>
    public class MassCenter
    {
        /// <summary>
        /// x
        /// </summary>
        public double X { get; set; }
        /// <summary>
        /// Y
        /// </summary>
        public double Y { get; set; }
        /// <summary>
        /// Z
        /// </summary>
        public double Z { get; set; }
    }
}
