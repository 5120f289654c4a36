/*
 * Arm configuration flags plus a list of per-axis turn counts, formatted as JSON-like text.
 */
using System.Collections.Generic;

namespace Lanvilia.IR.Types
{
    public class Posture
    {
        public List<int> TurnCircle { get; set; }
        public int WristFlip { get; set; }
        public int ArmUpDown { get; set; }
        public int ArmBackFront { get; set; }
        public int ArmLeftRight { get; set; }

        public Posture()
        {
            // The defaults are nine zero turn counts and the flags WristFlip 1, ArmUpDown 1,
            // ArmBackFront -1 and ArmLeftRight 1.
            TurnCircle = new List<int> { 0, 0, 0, 0, 0, 0, 0, 0, 0 };
            WristFlip = 1;
            ArmUpDown = 1;
            ArmBackFront = -1;
            ArmLeftRight = 1;
        }

        /// <inheritdoc />
        public override string ToString()
        {
            var res = string.Join(", ", TurnCircle);
            // Doubled braces escape literal braces, so the default prints { "armUpDown": 1,
            // "armBackFront": -1, "armLeftRight": 1, "wristFlip": 1, "turnCircle": [0, 0, 0, 0, 0,
            // 0, 0, 0, 0]}.
            return $"Posture Data: {{ \"armUpDown\": {ArmUpDown}, \"armBackFront\": {ArmBackFront}, \"armLeftRight\": {ArmLeftRight}, \"wristFlip\": {WristFlip}, \"turnCircle\": [{res}]}}\n";
        }
    }
}
