// Stand-in for the adapter board (USB HID, vendor id 0x0483). No board is attached to these
// machines, so this plain model of one plugs into HidSharp's device list and answers the library's
// protobuf requests as the board's firmware would. Its public members are the world around the
// board, for the tests and the example; a real adapter needs none of them.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using helper;
using HidSharp;
using ProtoBuf;

namespace LittleHelperStandIn
{
    /// <summary>
    /// Models the adapter board in memory as a HidSharp HID device. The library's writes reach
    /// Receive as runs of length-prefixed protobuf frames, and each is handled under one lock. The
    /// replies are packed into 65-byte reports, which TakeReport hands back in order. The board
    /// starts in bootloader mode, where requests only fill or check the flash image until a mode
    /// change. In application mode, requests between a start and an execute are kept and run
    /// together, with one error held for the done or exception reply. Waits release the lock, so a
    /// test thread can drive pins or queue SPI bytes meanwhile, and Reset bumps a power-cycle count
    /// that makes streams opened before it throw.
    /// </summary>
    public class LittleHelperBoard : HidDevice
    {
        const int ReportLength = 65;
        const int BootloaderVersion = 10;
        const int ApplicationVersion = 12;
        const uint SlaveSelectPin = 11;

        class Pin
        {
            public IoMode Mode;
            public PinLevel Level;
            public int Rises, Falls;
        }

        readonly object m_lock = new object();
        readonly string m_serialNumber;
        int m_powerCycle;
        Dictionary<uint, Pin> m_pins;
        readonly Dictionary<byte, byte[]> m_i2cSlaves = new Dictionary<byte, byte[]>();
        readonly Queue<byte[]> m_reports = new Queue<byte[]>();
        readonly Queue<byte[]> m_fromSpiMaster = new Queue<byte[]>();
        readonly List<byte[]> m_toSpiMaster = new List<byte[]>();
        readonly List<(byte[] Data, PinLevel SlaveSelect)> m_spiTransfers = new List<(byte[], PinLevel)>();
        readonly List<uint> m_delays = new List<uint>();
        List<UsbRequest> m_batch;
        ErrorEnum m_pending;
        bool m_loadFailed;
        uint m_spiMode;

        public LittleHelperBoard(string serialNumber, uint maxAppSize = 1024)
        {
            m_serialNumber = serialNumber;
            MaxAppSize = maxAppSize;
            Flash = Enumerable.Repeat((byte)0xFF, (int)maxAppSize).ToArray();
            PowerUp();
        }

        #region The world around the board

        /// <summary>
        /// Plugs exactly these boards in; with none, no board is plugged.
        /// </summary>
        public static void PlugIn(params LittleHelperBoard[] boards)
        {
            BoardList.Install(boards);
        }

        /// <summary>
        /// Power cycle: back to bootloader mode with pins, speeds and SPI settings cleared; the
        /// flash is kept, and streams opened before fail from now on.
        /// </summary>
        public void Reset()
        {
            lock (m_lock)
            {
                m_powerCycle++;
                PowerUp();
                Monitor.PulseAll(m_lock);
            }
        }

        public DeviceMode Mode { get; private set; }
        public byte[] Flash { get; }
        public uint MaxAppSize { get; }
        public int Uploads { get; private set; }
        public IReadOnlyList<uint> DelaysUs => m_delays;
        public uint I2cSpeedKHz { get; private set; }
        public uint SpiSpeedKHz { get; private set; }
        /// <summary>The SPI mode set, 0 to 3; -1 while none is.</summary>
        public int SpiMode => (int)m_spiMode - 1;
        public SpiDirection SpiDirection { get; private set; }
        /// <summary>Each SPI master transfer's bytes, with the slave-select pin's level then.</summary>
        public IReadOnlyList<(byte[] Data, PinLevel SlaveSelect)> SpiTransfers => m_spiTransfers;
        /// <summary>What an outside SPI master received from the board in slave mode.</summary>
        public IReadOnlyList<byte[]> SpiMasterReceived => m_toSpiMaster;

        public IoMode ModeOf(uint pin)
        {
            lock (m_lock) return GetPin(pin).Mode;
        }

        public PinLevel LevelOf(uint pin)
        {
            lock (m_lock) return GetPin(pin).Level;
        }

        /// <summary>Drives a pin's level from outside the board.</summary>
        public void Drive(uint pin, PinLevel level)
        {
            lock (m_lock) SetLevel(pin, level);
        }

        public void AttachI2cSlave(byte address)
        {
            lock (m_lock) m_i2cSlaves[address] = new byte[0];
        }

        /// <summary>Queues bytes that an outside SPI master clocks into the board.</summary>
        public void SendAsSpiMaster(byte[] data)
        {
            lock (m_lock)
            {
                m_fromSpiMaster.Enqueue(data);
                Monitor.PulseAll(m_lock);
            }
        }

        #endregion

        #region HidDevice

        public override int VendorID => 0x483;
        public override int ProductID => 1;
        public override int ReleaseNumberBcd => 0x100;
        public override string DevicePath => "stand-in/" + m_serialNumber;
        public override string GetFileSystemName() => DevicePath;
        public override string GetFriendlyName() => "Adapter board stand-in";
        public override string GetSerialNumber(GetStringFlags flags) => m_serialNumber;
        public override int GetMaxInputReportLength() => ReportLength;
        public override int GetMaxOutputReportLength() => ReportLength;
        public override int GetMaxFeatureReportLength() => 0;

        /// <summary>
        /// HidSharp passes open options such as exclusive access in openConfig; this stub ignores
        /// them, so any number of streams can be open at once, each bound to the power cycle it was
        /// opened in.
        /// </summary>
        protected override DeviceStream OpenDeviceDirectly(OpenConfiguration openConfig)
        {
            lock (m_lock) return new BoardStream(this, m_powerCycle);
        }

        internal byte[] TakeReport(int powerCycle, int timeoutMs)
        {
            lock (m_lock)
            {
                var clock = Stopwatch.StartNew();
                while (true)
                {
                    CheckPowered(powerCycle);
                    if (m_reports.Count > 0) return m_reports.Dequeue();
                    var left = timeoutMs - clock.ElapsedMilliseconds;
                    if (left <= 0) throw new TimeoutException();
                    Monitor.Wait(m_lock, (int)left);
                }
            }
        }

        internal void Receive(int powerCycle, byte[] frames)
        {
            lock (m_lock)
            {
                CheckPowered(powerCycle);
                var replies = new List<UsbResponse>();
                for (int pos = 0; pos < frames.Length && frames[pos] != 0; pos += frames[pos] + 1)
                    Handle(Serializer.Deserialize<UsbRequest>(new MemoryStream(frames, pos + 1, frames[pos])), replies);
                Send(replies);
            }
        }

        void CheckPowered(int powerCycle)
        {
            if (powerCycle != m_powerCycle) throw new IOException("The board was reset");
        }

        /// <summary>
        /// Packs the replies into 65-byte reports, no frame split across two.
        /// </summary>
        void Send(List<UsbResponse> replies)
        {
            byte[] report = null;
            int pos = 0;
            foreach (var reply in replies)
            {
                var stream = new MemoryStream();
                Serializer.Serialize(stream, reply);
                var body = stream.ToArray();
                if (report == null || pos + 1 + body.Length > ReportLength)
                {
                    report = new byte[ReportLength];
                    pos = 1;
                    m_reports.Enqueue(report);
                }
                report[pos] = (byte)body.Length;
                Array.Copy(body, 0, report, pos + 1, body.Length);
                pos += 1 + body.Length;
            }
            Monitor.PulseAll(m_lock);
        }

        #endregion

        #region Firmware

        void PowerUp()
        {
            Mode = DeviceMode.Bootloader;
            m_pins = new Dictionary<uint, Pin>();
            I2cSpeedKHz = SpiSpeedKHz = m_spiMode = 0;
            SpiDirection = SpiDirection.Undefined;
            m_batch = null;
            m_pending = ErrorEnum.NoError;
            m_reports.Clear();
        }

        void Handle(UsbRequest request, List<UsbResponse> replies)
        {
            if (request.infoReq != null)
            {
                replies.Add(new UsbResponse
                {
                    infoResp = Mode == DeviceMode.Bootloader
                        ? new DeviceInfoResponse { Mode = Mode, Version = BootloaderVersion, MaxAppSize = MaxAppSize, AppChkSum = Flash.Aggregate((ushort)0, (sum, b) => (ushort)(sum + b)) }
                        : new DeviceInfoResponse { Mode = Mode, Version = ApplicationVersion }
                });
            }
            else if (Mode == DeviceMode.Bootloader)
            {
                Load(request, replies);
            }
            else if (request.startReq != null)
            {
                m_batch = new List<UsbRequest>();
            }
            else if (request.execReq != null && m_batch != null)
            {
                var batch = m_batch;
                m_batch = null;
                foreach (var r in batch)
                    Run(r, replies);
                replies.Add(new UsbResponse { doneResp = new Done { tag = request.execReq.tag }, error = m_pending });
                m_pending = ErrorEnum.NoError;
            }
            else if (m_batch != null)
            {
                m_batch.Add(request);
            }
        }

        void Load(UsbRequest request, List<UsbResponse> replies)
        {
            if (request.loadStartReq != null)
            {
                Uploads++;
                Array.Fill(Flash, (byte)0xFF);
                m_loadFailed = request.loadStartReq.Size > MaxAppSize;
            }
            if (request.loadDataReq != null)
            {
                var data = request.loadDataReq.WriteData ?? new byte[0];
                if (request.loadDataReq.Address + data.Length > MaxAppSize)
                    m_loadFailed = true;
                else
                    Array.Copy(data, 0, Flash, request.loadDataReq.Address, data.Length);
            }
            if (request.loaderFinalizeReq != null)
                replies.Add(new UsbResponse { loadResp = new LoadResponse { Error = m_loadFailed ? LoaderError.LoaderGeneralError : LoaderError.LoaderNoError } });
            if (request.changeReq != null)
                Mode = request.changeReq.Mode;
        }

        void Run(UsbRequest r, List<UsbResponse> replies)
        {
            if (r.ioReq != null)
                SetLevel(r.ioReq.pin, r.ioReq.level);
            if (r.modeReq != null)
                GetPin(r.modeReq.pin).Mode = r.modeReq.mode;
            if (r.sampleReq != null)
                replies.Add(new UsbResponse { sampleResp = new SampleResponse { id = r.sampleReq.id, value = GetPin(r.sampleReq.pin).Level } });
            if (r.waitForTriggerReq != null && !WaitFor(Trigger(r.waitForTriggerReq), r.waitForTriggerReq.WaitTimeUs))
                m_pending = ErrorEnum.TriggerTimeoutError;
            if (r.delayReq != null)
            {
                m_delays.Add(r.delayReq.WaitTimeUs);
                WaitFor(() => false, r.delayReq.WaitTimeUs);
            }
            if (r.i2cSetSpeed != null)
                I2cSpeedKHz = r.i2cSetSpeed.SpeedInKHz;
            if (r.i2cWriteReq != null)
            {
                if (m_i2cSlaves.ContainsKey((byte)r.i2cWriteReq.SlaveAddress))
                    m_i2cSlaves[(byte)r.i2cWriteReq.SlaveAddress] = r.i2cWriteReq.WriteData ?? new byte[0];
                else
                    m_pending = ErrorEnum.I2C_NoAck;
            }
            if (r.i2cReadReq != null)
                replies.Add(new UsbResponse { i2cReadResp = new I2cReadResponse { ReadData = I2cRead(r.i2cReadReq) } });
            if (r.spiConfigReq != null)
            {
                if (r.spiConfigReq.SpeedInKHz != 0) SpiSpeedKHz = r.spiConfigReq.SpeedInKHz;
                if (r.spiConfigReq.Mode != 0) m_spiMode = r.spiConfigReq.Mode;
                if (r.spiConfigReq.Direction != SpiDirection.Undefined) SpiDirection = r.spiConfigReq.Direction;
            }
            if (r.spiReq != null)
                replies.Add(new UsbResponse { spiResp = new SpiResponse { ReadData = SpiTransfer(r.spiReq) } });
            if (r.exceptReq != null)
            {
                replies.Add(new UsbResponse { exceptResp = new ExceptResponse { error = m_pending } });
                m_pending = ErrorEnum.NoError;
            }
        }

        byte[] I2cRead(I2cReadRequest read)
        {
            byte[] kept;
            if (!m_i2cSlaves.TryGetValue((byte)read.SlaveAddress, out kept))
            {
                m_pending = ErrorEnum.I2C_NoAck;
                return new byte[0];
            }
            // Past the bytes it keeps, the slave leaves the bus high.
            return Enumerable.Range(0, (int)read.ReadCount).Select(i => i < kept.Length ? kept[i] : (byte)0xFF).ToArray();
        }

        byte[] SpiTransfer(SpiRequest spi)
        {
            var writeData = spi.WriteData ?? new byte[0];
            if (SpiDirection != SpiDirection.Slave)
            {
                // MISO is wired to MOSI.
                m_spiTransfers.Add((writeData, GetPin(SlaveSelectPin).Level));
                return writeData;
            }
            if (!WaitFor(() => m_fromSpiMaster.Count > 0, spi.SlaveWaitTimeUs))
            {
                m_pending = ErrorEnum.SpiSlaveTimeout;
                return new byte[0];
            }
            m_toSpiMaster.Add(writeData);
            return m_fromSpiMaster.Dequeue();
        }

        Func<bool> Trigger(WaitForTriggerRequest wait)
        {
            var pin = GetPin(wait.pin);
            int rises = pin.Rises, falls = pin.Falls;
            switch (wait.triggerType)
            {
                case TriggerType.LowLevel: return () => pin.Level == PinLevel.Low;
                case TriggerType.HighLevel: return () => pin.Level == PinLevel.High;
                case TriggerType.RisingEdge: return () => pin.Rises > rises;
                default: return () => pin.Falls > falls;
            }
        }

        /// <summary>
        /// Waits, with the lock released, until the condition holds or the time is up.
        /// </summary>
        bool WaitFor(Func<bool> condition, uint waitTimeUs)
        {
            var clock = Stopwatch.StartNew();
            var waitTime = TimeSpan.FromTicks(waitTimeUs * 10L);
            while (!condition())
            {
                var left = waitTime - clock.Elapsed;
                if (left <= TimeSpan.Zero) return false;
                Monitor.Wait(m_lock, left);
            }
            return true;
        }

        void SetLevel(uint pin, PinLevel level)
        {
            var p = GetPin(pin);
            if (p.Level != level)
            {
                if (level == PinLevel.High) p.Rises++;
                else p.Falls++;
            }
            p.Level = level;
            Monitor.PulseAll(m_lock);
        }

        Pin GetPin(uint pin)
        {
            Pin p;
            if (!m_pins.TryGetValue(pin, out p))
                m_pins[pin] = p = new Pin();
            return p;
        }

        #endregion
    }
}
