/*
 * Drives the library end to end against the in-memory board. Each test plugs boards in, calls the
 * library's device, GPIO, I2C and SPI members, and checks both the values returned and the state
 * the board recorded. PlugIn replaces the one shared set of plugged boards, so the assembly turns
 * parallel test runs off. Blocking calls run their requests at once, while the Async ones only
 * queue work whose futures resolve at the next execute. An error the board holds comes back either
 * as an exception whose message names it or as the value of a check request.
 */
using System;
using System.IO;
using System.Linq;
using EmbeddedHelper;
using helper;
using LittleHelperStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EmbeddedHelper.Tests
{
    public class JobTests
    {
        internal static (LittleHelperBoard, IEmbeddedLittleHelper) PlugInOne()
        {
            var board = new LittleHelperBoard("SN-1");
            LittleHelperBoard.PlugIn(board);
            return (board, EmbeddedLittleHelper.GetFirstDevice());
        }

        [Fact]
        public void FindsPluggedBoards()
        {
            LittleHelperBoard.PlugIn(new LittleHelperBoard("A-1"), new LittleHelperBoard("B-2"));
            Assert.Equal(new[] { "A-1", "B-2" }, EmbeddedLittleHelper.GetDevices().Select(d => d.SerialNumber));
            Assert.Equal("A-1", EmbeddedLittleHelper.GetFirstDevice().SerialNumber);

            LittleHelperBoard.PlugIn();
            Assert.Throws<NotConnectedException>(() => EmbeddedLittleHelper.GetFirstDevice().SerialNumber);
        }

        [Fact]
        public void UploadsTheEmbeddedFirmwareOnlyWhenItDiffers()
        {
            var assembly = typeof(EmbeddedLittleHelper).Assembly;
            var image = new MemoryStream();
            // The firmware image is the single .bin resource embedded in the library; it is copied
            // out to compare with the board's flash.
            assembly.GetManifestResourceStream(assembly.GetManifestResourceNames().Single(n => n.EndsWith(".bin"))).CopyTo(image);
            var (board, littleHelper) = PlugInOne();

            // By the time the serial number is read, the new board has been loaded: one upload,
            // application mode, and flash holding the image followed by erased 0xFF bytes.
            Assert.Equal("SN-1", littleHelper.SerialNumber);
            Assert.Equal(1, board.Uploads);
            Assert.Equal(DeviceMode.Application, board.Mode);
            Assert.Equal(image.ToArray(), board.Flash.Take((int)image.Length));
            Assert.All(board.Flash.Skip((int)image.Length), b => Assert.Equal(0xFF, b));

            // Reset keeps the flash, so the checksum the bootloader reports still matches the
            // image: the next call reconnects and switches to application mode without a second
            // upload.
            board.Reset();
            littleHelper.Gpio[0].Read();
            Assert.Equal(1, board.Uploads);
            Assert.Equal(DeviceMode.Application, board.Mode);

            // This board's flash is 100 bytes smaller than the image, so the load start already
            // marks the load failed. The finalize reply then carries LoaderGeneralError, the call
            // throws with that name in its message, and the board never leaves the bootloader.
            var small = new LittleHelperBoard("SMALL", (uint)image.Length - 100);
            LittleHelperBoard.PlugIn(small);
            var ex = Assert.Throws<Exception>(() => EmbeddedLittleHelper.GetFirstDevice().SerialNumber);
            Assert.Contains(nameof(LoaderError.LoaderGeneralError), ex.Message);
            Assert.Equal(DeviceMode.Bootloader, small.Mode);
        }

        [Fact]
        public void GpioSetsModeWritesReadsAndWaits()
        {
            var (board, littleHelper) = PlugInOne();
            var pin = littleHelper.Gpio[2];

            // Open-drain output written high shows on the board as its own open-drain mode and
            // high level for pin 2.
            pin.SetMode(GpioMode.OutputOpenDrain);
            pin.Write(GpioState.High);
            Assert.Equal(IoMode.IoMode_OutOpenDrain, board.ModeOf(2));
            Assert.Equal(PinLevel.High, board.LevelOf(2));

            pin.SetMode(GpioMode.Input);
            board.Drive(2, PinLevel.Low);
            Assert.Equal(GpioState.Low, pin.Read());
            board.Drive(2, PinLevel.High);
            Assert.Equal(GpioState.High, pin.Read());

            // Pin 2 is already driven high, so the high-level trigger holds at once and Evaluate
            // returns without error.
            pin.WaitForTriggerAsync(TriggerType.HighLevel, TimeSpan.FromSeconds(1)).Evaluate();
            // Nothing drives pin 2 low, so the board's wait ends after 20 ms and the done reply
            // carries TriggerTimeoutError. Evaluate throws with exactly that name as the message.
            var ex = Assert.Throws<Exception>(() => pin.WaitForTriggerAsync(TriggerType.LowLevel, TimeSpan.FromMilliseconds(20)).Evaluate());
            Assert.Equal(nameof(ErrorEnum.TriggerTimeoutError), ex.Message);
        }

        [Fact]
        public void I2cWritesReadsAndProbes()
        {
            var (board, littleHelper) = PlugInOne();
            // Only attached addresses acknowledge. The slave keeps the last bytes written to it
            // and answers reads with them, padded with 0xFF.
            board.AttachI2cSlave(0x50);

            littleHelper.I2c.SetSpeed(400);
            Assert.Equal(400u, board.I2cSpeedKHz);
            littleHelper.I2c.Write(0x50, new byte[] { 1, 2, 3 });
            Assert.Equal(new byte[] { 1, 2, 3 }, littleHelper.I2c.Read(0x50, 3));
            Assert.True(littleHelper.I2c.CheckAckAsync(0x50).Evaluate());
            // 0x51 has no slave, so the probe gives false, while a plain read of it throws
            // I2C_NoAck.
            Assert.False(littleHelper.I2c.CheckAckAsync(0x51).Evaluate());
            var ex = Assert.Throws<Exception>(() => littleHelper.I2c.Read(0x51, 1));
            Assert.Equal(nameof(ErrorEnum.I2C_NoAck), ex.Message);

            littleHelper.I2c.InternalPullup.Enable();
            // The internal pull-up is pin 10, driven high as a push-pull output when enabled and
            // low when disabled.
            Assert.Equal(IoMode.IoMode_OutPushPull, board.ModeOf(10));
            Assert.Equal(PinLevel.High, board.LevelOf(10));
            littleHelper.I2c.InternalPullup.Disable();
            Assert.Equal(PinLevel.Low, board.LevelOf(10));
        }

        [Fact]
        public void SpiMasterConfiguresSplitsAndSelects()
        {
            var (board, littleHelper) = PlugInOne();
            var spi = littleHelper.Spi;

            spi.SetSpeed(1000);
            spi.SetMode(2);
            Assert.Equal(1000u, board.SpiSpeedKHz);
            // The board keeps the request's Mode field one above the mode, so mode 2 arrived as 3
            // and reads back as 2. A zero field leaves the mode as it was.
            Assert.Equal(2, board.SpiMode);
            Assert.Throws<InvalidOperationException>(() => spi.SetMode(4));

            spi.AutoSlaveSelectEnabled = true;
            var data = Enumerable.Range(0, 100).Select(i => (byte)i).ToArray();
            // Outside slave mode the board echoes each transfer's bytes, so ReadWrite returns its
            // input unchanged.
            Assert.Equal(data, spi.ReadWrite(data));
            // The 100 bytes reach the board as three transfers in order, 45 + 45 + 10. With
            // automatic slave select, pin 11 is low during every transfer and high again
            // afterwards, and writing the pin by hand throws.
            Assert.Equal(new[] { 45, 45, 10 }, board.SpiTransfers.Select(t => t.Data.Length));
            Assert.Equal(data, board.SpiTransfers.SelectMany(t => t.Data));
            Assert.All(board.SpiTransfers, t => Assert.Equal(PinLevel.Low, t.SlaveSelect));
            Assert.Equal(PinLevel.High, board.LevelOf(11));
            Assert.Throws<AutomaticSlaveSelectModeException>(() => spi.SlaveSelect.Write(GpioState.Low));

            spi.AutoSlaveSelectEnabled = false;
            // With automatic select off, writing the slave-select pin by hand reaches pin 11 on
            // the board.
            spi.SlaveSelect.Write(GpioState.Low);
            Assert.Equal(PinLevel.Low, board.LevelOf(11));
        }

        [Fact]
        public void SpiSlaveAnswersAnOutsideMaster()
        {
            var (board, littleHelper) = PlugInOne();

            // The outside master's bytes are queued first. The board's slave transfer waits for
            // them, returns them, and records the bytes it sent back as what the master received.
            board.SendAsSpiMaster(new byte[] { 9, 8, 7 });
            Assert.Equal(new byte[] { 9, 8, 7 }, littleHelper.Spi.SlaveReadWriteAsync(new byte[] { 1, 2, 3 }, TimeSpan.FromSeconds(1)).Evaluate());
            Assert.Equal(new byte[] { 1, 2, 3 }, board.SpiMasterReceived.Single());

            // Nothing is queued this time, so after 20 ms the board reports SpiSlaveTimeout, and
            // Evaluate throws it by name.
            var ex = Assert.Throws<Exception>(() => littleHelper.Spi.SlaveReadWriteAsync(new byte[] { 1 }, TimeSpan.FromMilliseconds(20)).Evaluate());
            Assert.Equal(nameof(ErrorEnum.SpiSlaveTimeout), ex.Message);
        }

        [Fact]
        public void BatchResolvesAllFuturesInOneExecute()
        {
            var (board, littleHelper) = PlugInOne();
            board.AttachI2cSlave(0x50);
            board.Drive(1, PinLevel.High);

            // Each Async call only queues its request, and level.Value throws until AsyncExecute
            // sends the whole batch. The replies then resolve every future, including those
            // derived with Select and Then.
            littleHelper.I2c.WriteAsync(0x50, new byte[] { 5, 6 });
            var level = littleHelper.Gpio[1].ReadAsync();
            var isHigh = level.Select(x => x == GpioState.High);
            var read = littleHelper.I2c.ReadAsync(0x50, 2);
            string seen = null;
            read.Then(x => seen = x.HexString());
            littleHelper.DelayAsync(PreciseTimespan.FromMicroseconds(1500));
            var noError = littleHelper.CheckExceptionAsync();
            Assert.Throws<InvalidOperationException>(() => level.Value);

            littleHelper.AsyncExecute();
            Assert.Equal(GpioState.High, level.Value);
            Assert.True(isHigh.Value);
            // The I2C read sees the bytes written earlier in the same batch, because the board
            // runs the batch's requests in order.
            Assert.Equal("0x5 0x6 ", seen);
            Assert.Equal(ErrorEnum.NoError, noError.Value);
            // The board records each delay in microseconds as sent: 1500 here.
            Assert.Equal(new uint[] { 1500 }, board.DelaysUs);

            // The write to 0x51 leaves I2C_NoAck pending. The exception check reports it and
            // clears it, so the execute itself does not throw and the error arrives as the
            // future's value.
            littleHelper.I2c.WriteAsync(0x51, new byte[] { 1 });
            var error = littleHelper.CheckExceptionAsync();
            littleHelper.AsyncExecute();
            Assert.Equal(ErrorEnum.I2C_NoAck, error.Value);
        }

        [Fact]
        public void ReconnectReplaysConfirmedSettings()
        {
            var (board, littleHelper) = PlugInOne();
            littleHelper.Gpio[3].SetMode(GpioMode.OutputPushPull);
            littleHelper.Gpio[3].Write(GpioState.High);
            littleHelper.I2c.SetSpeed(100);
            littleHelper.Spi.SetSpeed(500);
            littleHelper.Spi.SetMode(1);
            board.SendAsSpiMaster(new byte[] { 0xC3 });
            Assert.Equal(new byte[] { 0xC3 }, littleHelper.Spi.SlaveReadWriteAsync(new byte[] { 0x3C }, TimeSpan.FromSeconds(1)).Evaluate());

            // Reset clears every pin and setting on the board and fails the open stream, so pin 3
            // reads low until the library talks to the board again.
            board.Reset();
            Assert.Equal(PinLevel.Low, board.LevelOf(3));

            // This read must reconnect. Before it runs, the board has the confirmed settings back:
            // pin 3's mode and level, the I2C speed, and the SPI speed, mode and slave direction
            // left by the earlier slave transfer.
            Assert.Equal(GpioState.High, littleHelper.Gpio[3].Read());
            Assert.Equal(IoMode.IoMode_OutPushPull, board.ModeOf(3));
            Assert.Equal(PinLevel.High, board.LevelOf(3));
            Assert.Equal(100u, board.I2cSpeedKHz);

            board.SendAsSpiMaster(new byte[] { 0xD4 });
            Assert.Equal(new byte[] { 0xD4 }, littleHelper.Spi.SlaveReadWriteAsync(new byte[] { 0x4D }, TimeSpan.FromSeconds(1)).Evaluate());
            Assert.Equal((500u, 1, SpiDirection.Slave), (board.SpiSpeedKHz, board.SpiMode, board.SpiDirection));
        }

        [Fact]
        public void BeginAndEndAsyncExecuteRunTheBatch()
        {
            var (board, littleHelper) = PlugInOne();
            board.AttachI2cSlave(0x50);
            board.Drive(0, PinLevel.High);

            littleHelper.I2c.WriteAsync(0x50, new byte[] { 4, 2 });
            var read = littleHelper.I2c.ReadAsync(0x50, 2);
            var level = littleHelper.Gpio[0].ReadAsync();
            // Splitting the execute into Begin and End gives the same results as AsyncExecute. End
            // is where a held error such as I2C_NoAck is thrown.
            littleHelper.BeginAsyncExecute();
            littleHelper.EndAsyncExecute();
            Assert.Equal(new byte[] { 4, 2 }, read.Value);
            Assert.Equal(GpioState.High, level.Value);

            littleHelper.I2c.ReadAsync(0x51, 1);
            littleHelper.BeginAsyncExecute();
            var ex = Assert.Throws<Exception>(() => littleHelper.EndAsyncExecute());
            Assert.Equal(nameof(ErrorEnum.I2C_NoAck), ex.Message);
        }

        [Fact]
        public void CheckAckReadProbeKeepsLaterReadsInStep()
        {
            var (board, littleHelper) = PlugInOne();
            board.AttachI2cSlave(0x50);
            littleHelper.I2c.Write(0x50, new byte[] { 7, 8 });

            Assert.True(littleHelper.I2c.CheckAck(0x50));
            Assert.False(littleHelper.I2c.CheckAck(0x51));

            // The probe made with false comes back as an acknowledgement. It must not take the
            // reply meant for the read queued after it, which still gets the bytes 7 and 8.
            var ack = littleHelper.I2c.CheckAckAsync(0x50, false);
            var read = littleHelper.I2c.ReadAsync(0x50, 2);
            littleHelper.AsyncExecute();
            Assert.True(ack.Value);
            Assert.Equal(new byte[] { 7, 8 }, read.Value);
        }

        [Fact]
        public void SelectOnAResolvedFutureMapsItsValue()
        {
            var (board, littleHelper) = PlugInOne();
            board.Drive(0, PinLevel.High);

            // Select on a future that has already resolved gives a future whose Evaluate returns
            // the mapped value at once.
            var level = littleHelper.Gpio[0].ReadAsync();
            littleHelper.AsyncExecute();
            Assert.True(level.Select(x => x == GpioState.High).Evaluate());
        }
    }
}
