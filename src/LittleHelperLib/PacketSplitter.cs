/*
 * Cuts data into arrays of at most size bytes, each a zero byte followed by up to size-1 data
 * bytes.
 */
using System.Collections.Generic;
using System.Linq;

namespace LittleHelperLib
{
    class PacketSplitter
    {
        static byte[][] Split(byte[] packed, int size)
        {
            var data = packed.AsEnumerable<byte>();
            List<byte[]> packets = new List<byte[]>();
            while (data.Any())
            {
                // For 130 bytes and size 64 the arrays hold 64, 64 and 5 bytes.
                var packet = new byte[1].Concat(data.Take(size - 1));
                data = data.Skip(size - 1);
                packets.Add(packet.ToArray());
            }
            return packets.ToArray();
        }
    }
}
