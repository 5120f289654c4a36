/*
 * A register pose holding both Cartesian and joint data, where Pt selects which part ToString
 * shows.
 */
using System;
using System.Text;

namespace Lanvilia.IR.Types
{
    public class PoseRegisterData
    {
        public BaseCartData CartData { get; set; }
        public Joint Joint { get; set; }
        public PoseType Pt { get; set; }
        public PoseRegisterData()
        {
            CartData = new BaseCartData();
            Joint = new Joint();
            Pt = PoseType.Unknown;
        }

        public override string ToString()
        {
            var sb = new StringBuilder("PoseType: ");
            // The enum name is lowercased, so PoseType.Cart prints as "PoseType: cart", and
            // Unknown prints only this header line.
            sb.Append(Pt.ToString().ToLower() + "\n");
            if (Pt == PoseType.Cart)
            {
                sb.Append(CartData.ToString());
            }
            // For a joint pose, only the posture part of CartData is printed, not its position.
            if (Pt == PoseType.Joint)
            {
                sb.Append(Joint.ToString());
                sb.Append(CartData.Posture.ToString());
            };
            return sb.ToString();
        }
    }
}
