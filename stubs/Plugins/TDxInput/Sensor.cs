// Stand-in for the 3D mouse driver's motion sensor (TDx.TDxInput.Sensor).
namespace TDx.TDxInput
{
    /// <summary>
    /// The device's current push (Translation) and twist (Rotation), in the driver's units. At
    /// rest both are zero.
    /// </summary>
    public class Sensor
    {
        private readonly Vector3D translation = new Vector3D();
        private readonly AngleAxis rotation = new AngleAxis();

        public Vector3D Translation
        {
            get { return translation; }
        }

        public AngleAxis Rotation
        {
            get { return rotation; }
        }
    }
}
