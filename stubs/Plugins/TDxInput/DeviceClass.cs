// Stand-in for the 3D mouse driver's COM device class (TDx.TDxInput.DeviceClass): no driver is
// installed here, so creating one fails.
using System.Runtime.InteropServices;

namespace TDx.TDxInput
{
    /// <summary>
    /// The driver's device object. No 3D mouse driver is installed on this machine, so the COM
    /// class is not registered and creating the device throws a COMException, as it does on a
    /// machine without the driver, unless the host has plugged one in.
    /// </summary>
    public class DeviceClass : Device
    {
        // REGDB_E_CLASSNOTREG: the COM class is not registered.
        private const int ClassNotRegistered = unchecked((int)0x80040154);

        /// <summary>
        /// Host entry: the sensor of a 3D mouse that the host plugs in, whose readings the host
        /// sets. Null (no device, the default): creating the device fails as above.
        /// </summary>
        public static Sensor Plugged;

        private readonly Sensor sensor;
        private bool connected;

        public DeviceClass()
        {
            if (Plugged == null)
            {
                throw new COMException("Retrieving the COM class factory for the 3D mouse device failed: "
                                       + "class not registered (no 3D mouse driver installed).", ClassNotRegistered);
            }
            sensor = Plugged;
        }

        public Sensor Sensor
        {
            get { return sensor; }
        }

        public bool IsConnected
        {
            get { return connected; }
        }

        public void Connect()
        {
            connected = true;
        }

        public void Disconnect()
        {
            connected = false;
        }
    }
}
