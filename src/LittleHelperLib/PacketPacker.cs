/*
 * Frames byte messages with a one-byte length prefix and parses them back. Pack joins all framed
 * messages into one array, PackIntoPackets groups them into chunks below a size limit, and UnPack
 * walks the length prefixes back into messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LittleHelperLib
{
    class PacketPacker
    {
        /// <summary>
        /// Example: {0xAA,0xBB} and {0xCC} give {2,0xAA,0xBB,1,0xCC}; the length is cast to a byte,
        /// so it holds only for messages up to 255 bytes.
        /// </summary>
        static public byte[] Pack(IEnumerable<Byte[]> packets)
        {
            return (from x in packets
                    from y in new Byte[] { (Byte)x.Count() }.Concat(x)
                    select y).ToArray<Byte>();
        }

        static public byte[][] PackIntoPackets(IEnumerable<Byte[]> packets, int size)
        {
            var requests = packets.Select(x => new Byte[] { (Byte)x.Count() }.Concat(x));
            // A framed message longer than size could never fit any chunk, so it is rejected up
            // front.
            if (requests.Any(x => x.Count() > size))
            {
                throw new Exception("Packet too long");
            }

            List<IEnumerable<Byte>> splittedPackets = new List<IEnumerable<byte>>();

            //push in first packet
            splittedPackets.Add(requests.First());
            requests = requests.Skip(1);

            //insert everything else
            foreach (var t in requests)
            {
                // The sum must be strictly below size: with size 64, chunks of 30 and 33 bytes
                // merge into 63, but 30 and 34 would make 64 and start a new chunk.
                if (splittedPackets.Last().Count() + t.Count() < size)
                {
                    //add to the last packet of our packets
                    splittedPackets[splittedPackets.Count() - 1] = splittedPackets.Last().Concat(t);
                }
                else
                {
                    //add it to a new packet
                    splittedPackets.Add(t);
                }
            }

            return splittedPackets.Select(p => p.ToArray()).ToArray();
        }

        static public byte[][] UnPack(byte[] packed)
        {
            if (packed == null || packed.Count() == 0)
                return new byte[0][];
            List<byte[]> packets = new List<Byte[]>();
            int pos = 0;
            do
            {
                int len = packed[pos];
                // A zero length ends parsing, so {1,0xCC,0,0} yields just {0xCC}.
                if (len == 0)
                    break;
                var cur = packed.Skip(pos + 1).Take(len).ToArray();
                packets.Add(cur);
                if (cur.Count() != len)
                {
                    // there are not enough bytes left to extract the next packet
                    // this is an error
                    throw new Exception("Unpacking Error, not enough data");
                }
                pos += len + 1;
            } while (pos < packed.Count());
            return packets.ToArray();
        }
    }
}
