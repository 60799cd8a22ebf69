/*
 * Transport that ProtoDevice drives: connect, write packet batches, read single packets.
 */
namespace LittleHelperLib
{
    interface IDevice
    {
        void Connect();
        void WritePackets(byte[][] data);
        byte[] ReadPacket();
        string SerialNumber { get; }
    }
}
