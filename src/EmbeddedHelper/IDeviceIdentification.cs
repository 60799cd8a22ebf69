/*
 * Exposes a device's serial number, which IEmbeddedLittleHelper inherits.
 */
namespace EmbeddedHelper
{
    public interface IDeviceIdentification
    {
        string SerialNumber { get; }
    }
}
