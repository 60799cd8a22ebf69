/*
 * Turns protobuf-net request and response objects into traffic over an IDevice. Write serializes
 * each UsbRequest, frames and groups the results into 64-byte chunks with PacketPacker, and sends
 * them in one call. Read pulls one packet at a time, unpacks and deserializes its UsbResponses,
 * and keeps reading until a collected response satisfies the caller's predicate. Initialize
 * connects the underlying device.
 */
using EmbeddedHelper;
using helper;
using ProtoBuf;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace LittleHelperLib
{
    class ProtoDevice
    {
        IDevice m_usb;
        byte[] m_lastPacketForDebug;
        byte[] m_secondlastPacketForDebug;
        public String SerialNumber => m_usb.SerialNumber;
        public ProtoDevice(IDevice usb)
        {
            m_usb = usb;
        }

        internal void Initialize()
        {
            m_usb.Connect();
        }

        private byte[] Serialize<T>(T obj)
        {
            MemoryStream str = new MemoryStream();
            ProtoBuf.Serializer.Serialize<T>(str, obj);
            return str.ToArray();
        }

        internal void Write(IEnumerable<UsbRequest> reqs)
        {
            var serialized = reqs.Select(x => Serialize<UsbRequest>(x));
            // Each serialized request plus its length byte must fit in 64 bytes, so a request of
            // more than 63 bytes makes PackIntoPackets throw.
            byte[][] packets = PacketPacker.PackIntoPackets(serialized, 64);

            m_usb.WritePackets(packets);
        }

        internal List<UsbResponse> Read(Func<UsbResponse, bool> donePredicate)
        {
            List<UsbResponse> responses = new List<UsbResponse>();
            do
            {
                var packet = m_usb.ReadPacket();

                var rawPackets = PacketPacker.UnPack(packet);
                var responsesOfPackets =
                    from x in rawPackets
                    select ProtoBuf.Serializer.Deserialize<UsbResponse>(new MemoryStream(x));

                responses.AddRange(responsesOfPackets);

                // Only the latest packet's responses are checked for device errors, after they
                // have been added to the list.
                if(responsesOfPackets.Any(x=>x.error == ErrorEnum.RequestParseError))
                {
                    throw new EmbeddedHelper.UnknownRequestException();
                }

                if (responsesOfPackets.Any(x => x.error == ErrorEnum.OutOfMemoryError))
                {
                    throw new OutOfMemoryException("The Little Helper Device ran out of memory. Try to split you requests into several execute blocks");
                }
            } while (!responses.Any(x => donePredicate(x)));
            return responses.ToList();
        }
    }
}
