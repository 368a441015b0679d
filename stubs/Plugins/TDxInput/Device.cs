// Stand-in for the 3D mouse driver's COM device interface (TDx.TDxInput.Device).
namespace TDx.TDxInput
{
    /// <summary>
    /// A 3D mouse as the driver exposes it: its motion sensor and its connection.
    /// </summary>
    public interface Device
    {
        Sensor Sensor { get; }

        bool IsConnected { get; }

        void Connect();

        void Disconnect();
    }
}
