/*
 * A program pose pairing ProgramCartData with joint values, where Pt chooses the printed form. A
 * Cart pose prints the tf and uf numbers plus position and posture. A Joint pose prints the joints
 * and only the nested BaseCart posture. An Unknown pose prints the header alone.
 */
using System;
using System.Text;

namespace Lanvilia.IR.Types
{
    public class ProgramPoseData
    {
        public ProgramCartData CartData { get; set; }
        public Joint Joint { get; set; }
        public PoseType Pt { get; set; }

        public ProgramPoseData()
        {
            CartData = new ProgramCartData();
            Joint = new Joint();
            Pt = PoseType.Unknown;
        }

        public override string ToString()
        {
            var sb = new StringBuilder("PoseType: ");
            sb.Append(Pt.ToString().ToLower() + "\n");
            if (Pt == PoseType.Cart)
            {
                sb.Append(CartData.ToString());
            }
            if (Pt == PoseType.Joint)
            {
                sb.Append(Joint.ToString());
                sb.Append(CartData.BaseCart.Posture.ToString());
            };
            return sb.ToString();
        }
    }
}
