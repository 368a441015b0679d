// Stand-in for the 3D mouse driver's rotation (TDx.TDxInput.AngleAxis), the sensor's twist.
namespace TDx.TDxInput
{
    /// <summary>
    /// A rotation of Angle about the axis (X, Y, Z).
    /// </summary>
    public class AngleAxis
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public double Angle { get; set; }
    }
}
