// Stand-in for the 3D mouse driver's vector (TDx.TDxInput.Vector3D), the sensor's translation.
namespace TDx.TDxInput
{
    public class Vector3D
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }
    }
}
