namespace Lanvilia.IR.Motion
{
    /// <summary>
    /// This is inertia moment (kg.m2)
    /// </summary>
    public class InertiaMoment
    {
        /// <summary>
        /// Lx
        /// </summary>
        public double LX { get; set; }
        /// <summary>
        /// Ly
        /// </summary>
        public double LY { get; set; }
        /// <summary>
        /// Lz
        /// </summary>
        public double LZ { get; set; }
    }
}
