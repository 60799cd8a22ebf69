/*
 * Checks the library's board-free helpers: hex formatting and microsecond conversion, packing
 * frames into size-limited packets and unpacking them, the padded flash checksum, and the config
 * manager that keeps only the latest message per key.
 */
using System;
using System.Linq;
using EmbeddedHelper;
using helper;
using LittleHelperLib;
using Xunit;

namespace EmbeddedHelper.Tests
{
    public class RuleTests
    {
        [Fact]
        public void HexStringAndMicroseconds()
        {
            Assert.Equal("0xA 0xFF 0x0 ", new byte[] { 10, 255, 0 }.HexString());
            // Ticks are tenths of a microsecond: 2.35 µs is 23.5 ticks, which comes out as 24, and
            // 1500 µs is 15000.
            Assert.Equal(24, PreciseTimespan.FromMicroseconds(2.35).Ticks);
            Assert.Equal(15000, PreciseTimespan.FromMicroseconds(1500).Ticks);
        }

        [Fact]
        public void PackIntoPacketsGroupsFramesBelowTheSizeInOrder()
        {
            // Framed: 30 and 33 bytes share a packet (63 < 64); 30 and 34 (64) do not.
            var packets = PacketPacker.PackIntoPackets(new[] { new byte[29], new byte[32], Enumerable.Repeat((byte)7, 33).ToArray() }, 64);
            // The second frame's length byte sits at offset 30, right after the first frame's 1 +
            // 29 bytes. The third frame opens its own packet.
            Assert.Equal(new[] { 63, 34 }, packets.Select(p => p.Length));
            Assert.Equal(29, packets[0][0]);
            Assert.Equal(32, packets[0][30]);
            Assert.Equal(33, packets[1][0]);
            Assert.All(packets[1].Skip(1), b => Assert.Equal(7, b));

            // A 64-byte frame is 65 bytes with its prefix and fits no packet, so packing fails
            // outright.
            var ex = Assert.Throws<Exception>(() => PacketPacker.PackIntoPackets(new[] { new byte[2], new byte[64] }, 64));
            Assert.Equal("Packet too long", ex.Message);
        }

        [Fact]
        public void UnPackStopsAtZeroPaddingAndRejectsShortFrames()
        {
            // A zero length byte ends the data, so the trailing 9, 9 are ignored.
            var frames = PacketPacker.UnPack(new byte[] { 2, 0xA, 0xB, 1, 0xC, 0, 0, 9, 9 });
            Assert.Equal(2, frames.Length);
            Assert.Equal(new byte[] { 0xA, 0xB }, frames[0]);
            Assert.Equal(new byte[] { 0xC }, frames[1]);
            Assert.Empty(PacketPacker.UnPack(new byte[0]));

            // After the one-byte frame 5, the length 4 promises more than the two bytes left, so
            // unpacking throws.
            Assert.Throws<Exception>(() => PacketPacker.UnPack(new byte[] { 1, 5, 4, 1, 2 }));
        }

        [Fact]
        public void CheckSumPadsWithFFUpToTheSize()
        {
            // With a size given, the bytes missing up to it count as 0xFF: 1 + 2 plus two 255s.
            // Without a size, only the bytes given are summed.
            Assert.Equal(3 + 255 + 255, ChkSum.CalcChkSum(new byte[] { 1, 2 }, 4));
            Assert.Equal(3, ChkSum.CalcChkSum(new byte[] { 1, 2 }));
            // wraps at 16 bits
            Assert.Equal(unchecked((ushort)(300 * 255)), ChkSum.CalcChkSum(new byte[0], 300));
        }

        [Fact]
        public void ConfigForTheSamePinReplacesTheEarlierOneAndMovesToTheEnd()
        {
            // A later message for the same pin and kind replaces the earlier one and moves to the
            // end: pin 0's low level gives way to high, and speed 100 to 400. Pin 1's level and
            // mode are kept apart.
            var config = new ConfigManager();
            var pin0Low = new UsbRequest { ioReq = new IORequest { pin = 0, level = PinLevel.Low } };
            var pin1 = new UsbRequest { ioReq = new IORequest { pin = 1, level = PinLevel.Low } };
            var pin1Mode = new UsbRequest { modeReq = new IoModeRequest { pin = 1, mode = IoMode.IoMode_OutPushPull } };
            var pin0High = new UsbRequest { ioReq = new IORequest { pin = 0, level = PinLevel.High } };
            var speed100 = new UsbRequest { i2cSetSpeed = new I2CSetSpeed { SpeedInKHz = 100 } };
            var speed400 = new UsbRequest { i2cSetSpeed = new I2CSetSpeed { SpeedInKHz = 400 } };

            foreach (var r in new[] { pin0Low, speed100, pin1, pin1Mode, pin0High, speed400 })
                config.AddConfigMessage(r);

            Assert.Equal(new[] { pin1, pin1Mode, pin0High, speed400 }, config.GetConfigRequests());
        }

        [Fact]
        public void SpiConfigIsKeyedByTheMembersItSets()
        {
            // Only the members a request sets form its key. So the master direction replaces the
            // slave one and goes last, while speed and mode stay separate.
            var config = new ConfigManager();
            var speed = new UsbRequest { spiConfigReq = new SpiConfigRequest { SpeedInKHz = 500 } };
            var mode = new UsbRequest { spiConfigReq = new SpiConfigRequest { Mode = 2 } };
            var slave = new UsbRequest { spiConfigReq = new SpiConfigRequest { Direction = SpiDirection.Slave } };
            var master = new UsbRequest { spiConfigReq = new SpiConfigRequest { Direction = SpiDirection.MasterPulse } };

            foreach (var r in new[] { speed, slave, mode, master })
                config.AddConfigMessage(r);

            Assert.Equal(new[] { speed, mode, master }, config.GetConfigRequests());
        }
    }
}
