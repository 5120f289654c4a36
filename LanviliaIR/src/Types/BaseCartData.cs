/*
 * A pose made of a Position and a Posture, both created by the constructor so neither starts null.
 */
namespace Lanvilia.IR.Types
{
    public class BaseCartData
    {
        public Position Position { get; set; }
        public Posture Posture { get; set; }

        public BaseCartData()
        {
            Position = new Position();
            Posture = new Posture();
        }

        public override string ToString() => Position.ToString() + Posture?.ToString();
    }
}
