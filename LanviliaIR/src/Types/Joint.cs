/*
 * A joint-space position with nine values, J1 to J9, all zero after construction.
 */
namespace Lanvilia.IR.Types
{
    public class Joint
    {
        public double J1 { get; set; }
        public double J2 { get; set; }
        public double J3 { get; set; }
        public double J4 { get; set; }
        public double J5 { get; set; }
        public double J6 { get; set; }
        public double J7 { get; set; }
        public double J8 { get; set; }
        public double J9 { get; set; }

        public Joint()
        {
            J1 = 0.0;
            J2 = 0.0;
            J3 = 0.0;
            J4 = 0.0;
            J5 = 0.0;
            J6 = 0.0;
            J7 = 0.0;
            J8 = 0.0;
            J9 = 0.0;
        }

        /// <summary>
        /// The trailing newline lets PoseRegisterData and ProgramPoseData append posture text
        /// directly after the joint line.
        /// </summary>
        public override string ToString() => $"Joint Data: [{J1}, {J2}, {J3}, {J4}, {J5}, {J6}, {J7}, {J8}, {J9}]\n";
    }
}
