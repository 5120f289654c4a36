/*
 * A Cartesian position made of X, Y and Z plus the three values A, B and C, all zero by default.
 */
namespace Lanvilia.IR.Types
{
    public class Position
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public double A { get; set; }
        public double B { get; set; }
        public double C { get; set; }

        public Position()
        {
            X = 0.0;
            Y = 0.0;
            Z = 0.0;
            A = 0.0;
            B = 0.0;
            C = 0.0;
        }

        public Position(double x, double y, double z, double a, double b, double c)
        {
            X = x;
            Y = y;
            Z = z;
            A = a;
            B = b;
            C = c;
        }

        /// <summary>
        /// A, B and C print in reverse order; for example, A=1, B=2, C=3 prints as [x, y, z, 3, 2,
        /// 1].
        /// </summary>
        public override string ToString()=> $"Position Data: [{X}, {Y}, {Z}, {C}, {B}, {A}]\n";
    }
}
