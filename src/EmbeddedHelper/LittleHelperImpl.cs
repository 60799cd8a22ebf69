/*
 * Collects device operations into one batch and sends them as a single USB transaction. The SPI,
 * GPIO and I2C helper classes add UsbRequest entries to the shared m_requests list. Where they
 * expect a reply, they also add a handler to m_resultHandlers and return a future tied to
 * AsyncExecute. AsyncExecute wraps the batch in tagged Start and Execute requests, sends it,
 * checks the reply and passes all responses to every handler before clearing the batch.
 * Configuration requests that succeed are recorded in a ConfigManager, which the constructor
 * arranges to be replayed by the transactional device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using helper;
using LittleHelperLib;
using System.Threading;
using System.Threading.Tasks;
namespace EmbeddedHelper
{
    /// <summary>
    /// All helper objects created here share this instance's batch state, so requests from
    /// different peripherals interleave in call order within one batch.
    /// </summary>
    internal class LittleHelperImpl : IEmbeddedLittleHelperInternal, IEmbeddedLittleHelper, IDeviceIdentification
    {
        LittleHelperLib.LittleHelperTransactionalDevice m_device;
        /// <summary>
        /// Pending requests in send order; AsyncExecute inserts the Start request at index 0 and
        /// appends the Execute request.
        /// </summary>
        List<UsbRequest> m_requests = new List<UsbRequest>();
        /// <summary>
        /// Callbacks run in registration order, each with all responses of a successful batch; a
        /// failed batch drops them without calling them, so that batch never sets their futures.
        /// </summary>
        List<Action<UsbResponse[]>> m_resultHandlers = new List<Action<UsbResponse[]>>();

        static LittleHelperImpl s_LastInstance;

        /// <summary>
        /// Next id for GPIO sample requests. Replies are matched by this id rather than by
        /// position, and the count restarts at 1 for each batch.
        /// </summary>
        private uint m_sampleId = 1;
        /// <summary>
        /// These three counters hold how many I2C read, exception and SPI requests are queued in
        /// the batch. Each request keeps the value it took, and its handler uses it with Skip to
        /// find its own response among those of the same kind; for example, the second SPI transfer
        /// takes index 1 and reads the second spiResp.
        /// </summary>
        private int m_usbReadIdx = 0;
        private int m_exceptIdx = 0;
        private int m_spiIdx = 0;

        /// <summary>
        /// Tag for the next batch's Start and Execute requests; the done response must echo it, and
        /// it advances after every batch, whether it succeeds or fails.
        /// </summary>
        private uint m_execTag = 1;
        private Dictionary<Type, int> m_responseCounts = new Dictionary<Type, int>();

        /// <summary>
        /// Holds the last SPI direction that was queued, so a direction change is sent only when it
        /// differs. Because it is kept across batches, the first batch relies on whatever the field
        /// already holds. A failed batch resets it to Undefined, so the next transfer sends its
        /// direction again.
        /// </summary>
        private SpiDirection m_lastDirection;

        /// <summary>
        /// Holds configuration requests that completed successfully so ConfigAction can send them
        /// again.
        /// </summary>
        LittleHelperLib.ConfigManager m_configManager;

        /// <summary>
        /// Builds four general pins (0 to 3), the SPI with slave select on pin 11, separate pins
        /// for SPI-as-GPIO, two power pins and an internal pull-up pin, all queuing into this
        /// instance's batch.
        /// </summary>
        internal LittleHelperImpl(LittleHelperTransactionalDevice device)
        {
            m_i2c = new I2C(this);
            m_gpio = new IGpio[4];
            m_gpio[0] = new GpioPin(this, 0);
            m_gpio[1] = new GpioPin(this, 1);
            m_gpio[2] = new GpioPin(this, 2);
            m_gpio[3] = new GpioPin(this, 3);

            m_device = device;
            clearSession();
            s_LastInstance = this;

            m_spi = new SpiImpl(this, 11);
            m_spiGpio = new SpiGpioImpl(this, 12, 14, 13, 11);
            m_power_3V = new GpioPin(this, 8);
            m_power_5V = new GpioPin(this, 9);
            m_internalPullup = new GpioPin(this, 10);

            m_configManager = new ConfigManager();
            // The replay action sends every recorded configuration request as one batch wrapped in
            // Start and Execute tagged 42, then reads until a done response. It calls
            // DoTransaction directly, so it neither touches m_requests nor advances m_execTag.
            m_device.ConfigAction = () =>
                {
                    List<UsbRequest> requests = new List<UsbRequest>(m_configManager.GetConfigRequests());
                    requests.Insert(0, new UsbRequest() { startReq = new Start() { tag = 42 } });
                    requests.Add(new UsbRequest() { execReq = new Execute() { tag = 42 } });
                    m_device.DoTransaction(requests, x => x.doneResp != null);
                };
        }

        public Version Version
        {
            get
            {
                // With no request and no predicate nothing is sent and null comes back; the call
                // only connects and initializes the device if needed, which fills in
                // FirmwareVersion.
                m_device.DoTransaction(null, null);
                return m_device.FirmwareVersion;
            }
        }

        public string SerialNumber
        {
            get { return m_device.SerialNumber; }
        }
        /// <summary>
        /// Resets the per-batch counters and empties both lists; m_execTag and m_lastDirection are
        /// left alone so they carry over to the next batch.
        /// </summary>
        private void clearSession()
        {
            m_usbReadIdx = 0;
            m_spiIdx = 0;
            m_exceptIdx = 0;
            m_sampleId = 1;
            m_requests.Clear();
            m_resultHandlers.Clear();
        }

        IGpio[] m_gpio;
        public IGpio[] Gpio
        {
            get { return m_gpio; }
        }

        SpiImpl m_spi;
        private SpiGpioImpl m_spiGpio;

        #region ISpi implementation
        /// <summary>
        /// SPI master and slave transfers, with packet splitting for long master writes and
        /// optional automatic slave select around them.
        /// </summary>
        private class SpiImpl : ISpi, ISpiMaster, ISpiSlave
        {
            LittleHelperImpl m_littleHelper;
            /// <summary>
            /// Largest write carried by one SPI request; longer master transfers are split into
            /// chunks of this size.
            /// </summary>
            const int packetSize = 45;

            /// <summary>
            /// Manual slave select pin for callers; writes are refused while automatic slave select
            /// is on, so they cannot clash with the framing that ReadWriteAsync queues.
            /// </summary>
            class SlaveSelectOutput : IOutput
            {
                IGpio m_gpio;
                SpiImpl m_spi;
                internal SlaveSelectOutput(SpiImpl spi, IGpio gpio)
                {
                    m_spi = spi;
                    m_gpio = gpio;
                }

                public void Write(GpioState state)
                {
                    WriteAsync(state).Evaluate();
                }

                public IFuture WriteAsync(GpioState state)
                {
                    if (m_spi.AutoSlaveSelectEnabled) throw new AutomaticSlaveSelectModeException();
                    return m_gpio.WriteAsync(state);
                }
            }

            SlaveSelectOutput m_slaveSelectOutput;
            IGpio m_slaveSelectGpio;
            internal SpiImpl(LittleHelperImpl littleHelper, uint pin)
            {
                m_littleHelper = littleHelper;
                m_slaveSelectGpio = new GpioPin(littleHelper, pin);
                m_slaveSelectOutput = new SlaveSelectOutput(this, m_slaveSelectGpio);
             }

            /// <summary>
            /// Queues one SPI request per chunk, each with its own consecutive SPI index, and
            /// returns a future set when the last chunk's future completes, by joining all chunk
            /// results in order. Example: 100 bytes become chunks of 45, 45 and 10, and the result
            /// is 100 bytes long. It is only reached for inputs longer than packetSize, so results
            /// has at least two entries.
            /// </summary>
            private Future<byte[]> SpiReadWriteMultiple(byte[] writeData)
            {
                // Cannot do SPI read/write of > packetSize bytes, must split into multiple
                // operations
                List<Future<byte[]>> results = new List<Future<byte[]>>();
                IEnumerable<byte> remainingBytes = writeData;
                while (remainingBytes.Count() > 0)
                {
                    IEnumerable<byte> nextBytes = remainingBytes.Take(packetSize);
                    remainingBytes = remainingBytes.Skip(packetSize);
                    results.Add(SpiReadWriteWithoutSS(nextBytes.ToArray()));
                }
                // Every chunk sits in the same m_requests list, so one AsyncExecute call sends
                // them all together.
                Future<byte[]> Result = new Future<byte[]>(() => { m_littleHelper.AsyncExecute(); });

                results.Last().Then(x =>
                {
                    Result.Set(results.SelectMany(z => z.Evaluate()).ToArray());
                });
                return Result;
            }

            /// <summary>
            /// Queues a single transfer with no slave select handling; the handler skips the
            /// spiResp entries of earlier SPI requests in the batch and takes the one at this
            /// call's index.
            /// </summary>
            private Future<byte[]> SpiReadWriteWithoutSS(byte[] writeData)
            {
                int spiIdx = m_littleHelper.m_spiIdx++;

                m_littleHelper.m_requests.Add(new UsbRequest { spiReq = new SpiRequest { WriteData = writeData} });

                Future<byte[]> Result = new Future<byte[]>(() => { m_littleHelper.AsyncExecute(); });

                m_littleHelper.m_resultHandlers.Add(res =>
                {
                    Result.Set(res.Where(x => x.spiResp != null).Skip(spiIdx).First().spiResp.ReadData);
                });

                return Result;
            }

            public byte[] ReadWrite(byte[] writeData)
            {
                return ReadWriteAsync(writeData).Evaluate();
            }

            /// <summary>
            /// The batch receives, in order: a direction change if needed, slave select low, the
            /// transfer or its chunks, then slave select high, so the framing surrounds the
            /// transfer on the device. The slave select writes register no handlers.
            /// </summary>
            public IFuture<byte[]> ReadWriteAsync(byte[] writeData)
            {
                SetDirection(SpiDirection.MasterPulse);
                if (AutoSlaveSelectEnabled)
                {
                    SpiSetSlaveSelect(GpioState.Low);
                }
                Future<byte[]> result;
                // Writes of up to 45 bytes, including an empty array, go out as one request.
                if (writeData.Length <= packetSize)
                {
                    result =  SpiReadWriteWithoutSS(writeData);
                }
                else
                {
                    result = SpiReadWriteMultiple(writeData);
                }
                if (AutoSlaveSelectEnabled)
                {
                    SpiSetSlaveSelect(GpioState.High);
                }
                return result;
            }

            /// <summary>
            /// Queues a speed change; the handler records it for replay only after the batch
            /// succeeds.
            /// </summary>
            public IFuture SetSpeedAsync(uint speedInKhz)
            {
                UsbRequest request = new UsbRequest { spiConfigReq = new SpiConfigRequest { SpeedInKHz = speedInKhz } };
                m_littleHelper.m_requests.Add(request);

                m_littleHelper.m_resultHandlers.Add(res =>
                    {
                        m_littleHelper.m_configManager.AddConfigMessage(request);
                    });

                return new HelperFuture(m_littleHelper);
            }


            public void SetSpeed(uint speedInKhz)
            {
                SetSpeedAsync(speedInKhz).Evaluate();
            }

            public IFuture SetModeAsync(uint mode)
            {
                if (mode > 3) throw new InvalidOperationException("Invalid Mode Specified");
                // Modes 0 to 3 are sent shifted by one, so mode 0 goes out as 1 and mode 3 as 4.
                UsbRequest request = new UsbRequest { spiConfigReq = new SpiConfigRequest { Mode = mode + 1} };
                m_littleHelper.m_requests.Add(request);

                m_littleHelper.m_resultHandlers.Add(res =>
                {
                    m_littleHelper.m_configManager.AddConfigMessage(request);
                });

                return new HelperFuture(m_littleHelper);
            }

            public void SetMode(uint mode)
            {
                SetModeAsync(mode).Evaluate();
            }

            void SpiSetSlaveSelect(GpioState state)
            {
                // Only queues the write; the returned future is dropped.
                m_slaveSelectGpio.WriteAsync(state);
            }

            /// <summary>
            /// When true, ReadWriteAsync drives slave select itself and SlaveSelect writes throw.
            /// </summary>
            public bool AutoSlaveSelectEnabled { get; set; }
            public IOutput SlaveSelect
            {
                get { return m_slaveSelectOutput; }
            }

            /// <summary>
            /// Queues a slave transfer with the timeout in microseconds, so the default timeout
            /// sends 0. Unlike the master path, the data is not split into packets.
            /// </summary>
            public IFuture<byte[]> SlaveReadWriteAsync(byte[] writeData, TimeSpan timeout = default(TimeSpan))
            {
                SetDirection(SpiDirection.Slave);
                int spiIdx = m_littleHelper.m_spiIdx++;
                m_littleHelper.m_requests.Add(new UsbRequest { spiReq = new SpiRequest { WriteData = writeData, SlaveWaitTimeUs = ConvertTimeToUs(timeout) } });

                Future<byte[]> Result = new Future<byte[]>(() => { m_littleHelper.AsyncExecute(); });

                m_littleHelper.m_resultHandlers.Add(res =>
                {
                    Result.Set(res.Where(x => x.spiResp != null).Skip(spiIdx).First().spiResp.ReadData);
                });

                return Result;
            }

            /// <summary>
            /// Queues a request only when the direction differs. m_lastDirection is updated when
            /// the request is queued, before the batch is sent.
            /// </summary>
            internal void SetDirection(SpiDirection direction)
            {
                if (m_littleHelper.m_lastDirection == direction) return;
                UsbRequest request = new UsbRequest { spiConfigReq = new SpiConfigRequest { Direction = direction } };
                m_littleHelper.m_requests.Add(request);
                m_littleHelper.m_resultHandlers.Add(res => m_littleHelper.m_configManager.AddConfigMessage(request));
                m_littleHelper.m_lastDirection = direction;
            }
        }
        #endregion

        #region IODevice implementation
        /// <summary>
        /// One numbered pin. Every operation queues into the shared batch; writes and mode changes
        /// are recorded for replay once their batch succeeds.
        /// </summary>
        private class GpioPin : IGpio, IInput, IOutput, IModeChange, ITrigger, IPowerControl
        {
            LittleHelperImpl m_littleHelper;
            uint m_pin;

            public GpioPin(LittleHelperImpl littleHelper, uint pin)
            {
                m_littleHelper = littleHelper;
                m_pin = pin;
            }

            public GpioState Read()
            {
                return ReadAsync().Evaluate();
            }

            public void Write(GpioState state)
            {
                WriteAsync(state).Evaluate();
            }

            public void SetMode(GpioMode mode)
            {
                SetModeAsync(mode).Evaluate();
            }

            /// <summary>
            /// Sample ids are unique within a batch, so Single finds this read's response; it
            /// throws if the reply has none or several with that id. The sample value is cast
            /// straight to GpioState.
            /// </summary>
            public IFuture<GpioState> ReadAsync()
            {
                uint currentSampleId = m_littleHelper.m_sampleId++;
                m_littleHelper.m_requests.Add(new UsbRequest { sampleReq = new SampleRequest { id = currentSampleId, pin = m_pin } });
                HelperFuture<GpioState> Result = new HelperFuture<GpioState>(m_littleHelper);
                m_littleHelper.m_resultHandlers.Add(delegate(UsbResponse[] res)
                {
                    Result.Set((GpioState)res.Single(x => x.sampleResp != null && x.sampleResp.id == currentSampleId).sampleResp.value);
                });
                return Result;
            }

            public IFuture WriteAsync(GpioState state)
            {
                // GpioState is cast to PinLevel by its numeric value.
                UsbRequest request = new UsbRequest { ioReq = new IORequest { level = (PinLevel)state, pin = m_pin } };
                m_littleHelper.m_requests.Add(request);
                m_littleHelper.m_resultHandlers.Add(res =>
                    {
                        m_littleHelper.m_configManager.AddConfigMessage(request);
                    });

                return new HelperFuture(m_littleHelper);
            }

            public IFuture SetModeAsync(GpioMode mode)
            {
                UsbRequest request = new UsbRequest { modeReq = new IoModeRequest { mode = (IoMode)mode, pin = m_pin } };
                m_littleHelper.m_requests.Add(request);
                m_littleHelper.m_resultHandlers.Add(res =>
                    {
                        m_littleHelper.m_configManager.AddConfigMessage(request);
                    });

                return new HelperFuture(m_littleHelper);
            }

            /// <summary>
            /// Adds no result handler, so a failed wait shows up only through AsyncExecute's error
            /// check of the responses.
            /// </summary>
            public IFuture WaitForTriggerAsync(TriggerType triggerType, TimeSpan waitTime)
            {
                m_littleHelper.m_requests.Add(new UsbRequest
                    {
                        waitForTriggerReq = new WaitForTriggerRequest { triggerType = (helper.TriggerType)triggerType, pin = m_pin, WaitTimeUs = ConvertTimeToUs(waitTime) }
                    });

                return new HelperFuture(m_littleHelper);
            }

            public  void Enable()
            {
                EnableAsync().Evaluate();
            }
            /// <summary>
            /// Switches the pin to push-pull output, then drives it high, in that order in the
            /// batch; the returned future is the write's.
            /// </summary>
            public IFuture EnableAsync()
            {
                SetModeAsync(GpioMode.OutputPushPull);
                return WriteAsync(GpioState.High);
            }

            public void Disable()
            {
                DisableAsync().Evaluate();
            }
            /// <summary>
            /// Same sequence as EnableAsync, but drives the pin low.
            /// </summary>
            public IFuture DisableAsync()
            {
                SetModeAsync(GpioMode.OutputPushPull);
                return WriteAsync(GpioState.Low);
            }
        }
        #endregion

        #region II2C implementation
        private class I2C : II2c
        {
            LittleHelperImpl m_littleHelper;
            public I2C(LittleHelperImpl littleHelper)
            {
                m_littleHelper = littleHelper;
            }

            public byte[] Read(byte slaveAddress, uint bytesToRead)
            {
                return ReadAsync(slaveAddress, bytesToRead).Evaluate();
            }

            public void Write(byte slaveAddress, byte[] data)
            {
                WriteAsync(slaveAddress, data).Evaluate();
            }

            public void SetSpeed(uint SpeedInKHz)
            {
                SetSpeedAsync(SpeedInKHz).Evaluate();
            }
            public bool CheckAck(byte slaveAddress, bool write)
            {
                return CheckAckAsync(slaveAddress, write).Evaluate();
            }

            public IFuture<byte[]> ReadAsync(byte slaveAddress, uint bytesToRead)
            {
                // Public reads need at least one byte. CheckAckAsync queues its zero-byte probe
                // itself.
                if (bytesToRead < 1) throw new InvalidOperationException("Must read at least one byte");
                // Position of this read among the i2cReadResp entries of the reply, counted from
                // zero in each batch.
                int readIdx = m_littleHelper.m_usbReadIdx++;
                m_littleHelper.m_requests.Add(new UsbRequest { i2cReadReq = new I2cReadRequest { SlaveAddress = slaveAddress, ReadCount = bytesToRead } });
                HelperFuture<byte[]> Result = new HelperFuture<byte[]>(m_littleHelper);
                m_littleHelper.m_resultHandlers.Add(delegate(UsbResponse[] res)
                {
                    Result.Set(res.Where(x => x.i2cReadResp != null).Skip(readIdx).First().i2cReadResp.ReadData);
                });
                return Result;
            }

            public IFuture WriteAsync(byte slaveAddress, byte[] data)
            {
                // Writes add no handler and are not recorded for replay; a failure is reported
                // only by the batch error check.
                m_littleHelper.m_requests.Add(new UsbRequest { i2cWriteReq = new I2cWriteRequest { SlaveAddress = slaveAddress, WriteData = data } });
                return new HelperFuture(m_littleHelper);
            }

            public IFuture SetSpeedAsync(uint speedInKHz)
            {
                UsbRequest request =new UsbRequest()
                    {
                        i2cSetSpeed = new I2CSetSpeed
                        {
                            SpeedInKHz = speedInKHz
                        }
                    };
                m_littleHelper.m_requests.Add(request);

                m_littleHelper.m_resultHandlers.Add(res =>
                    {
                        m_littleHelper.m_configManager.AddConfigMessage(request);
                    });
               

                return new HelperFuture(m_littleHelper);
            }

            /// <summary>
            /// Queues a probe, either a zero-byte read or a zero-length write, followed by an
            /// exception query whose result becomes the answer: true only when it reports NoError.
            /// </summary>
            public IFuture<bool> CheckAckAsync(byte slaveAddress, bool write)
            {
                if (!write)
                {
                    // The probe read has no handler, but the counter still advances so that later
                    // reads' indices account for its entry among the i2cReadResp responses.
                    m_littleHelper.m_usbReadIdx++;
                    m_littleHelper.m_requests.Add(new UsbRequest { i2cReadReq = new I2cReadRequest { SlaveAddress = slaveAddress, ReadCount = 0 } });
                }
                else
                {
                    WriteAsync(slaveAddress, new byte[0]);
                }

                HelperFuture<bool> result = new HelperFuture<bool>(m_littleHelper);
                m_littleHelper.CheckExceptionAsync().Then(x =>
                    {
                        result.Set(x == ErrorEnum.NoError);
                    });

                return result;
            }

            public IPowerControl InternalPullup
            {
                get { return m_littleHelper.m_internalPullup; }
            }
        }
        #endregion

        #region SPI GPIO
        /// <summary>
        /// Exposes the four SPI lines as separate pins, using the numbers given to the constructor,
        /// for plain GPIO use.
        /// </summary>
        private class SpiGpioImpl: ISpiGpio
        {
            IGpio m_sck;
            IGpio m_mosi;
            IGpio m_miso;
            IGpio m_ss;


            LittleHelperImpl m_littleHelper;

            public SpiGpioImpl(LittleHelperImpl lh, uint sck, uint mosi, uint miso, uint ss)
            {
                m_littleHelper = lh;
                m_sck = new GpioPin(lh, sck);
                m_mosi = new GpioPin(lh, mosi);
                m_miso = new GpioPin(lh, miso);
                m_ss = new GpioPin(lh, ss);
            }

            #region ISpiGpio Members

            public IGpio SCK
            {
                get { return m_sck; }
            }

            public IGpio MOSI
            {
                get { return m_mosi; }
            }

            public IGpio MISO
            {
                get { return m_miso; }
            }

            public IGpio SS
            {
                get { return m_ss; }
            }

            public void EnableGpio()
            {
                // Only queues the SpiDisabled direction on the shared SPI; nothing is sent until
                // the batch runs.
                m_littleHelper.m_spi.SetDirection(SpiDirection.SpiDisabled);
            }

            #endregion
        }
        #endregion

        #region IdeviceInternal Members

        /// <summary>
        /// Queues a request by reflection: cmd is assigned to the single UsbRequest property whose
        /// type is T, and Single throws if there is none or more than one. No handler is added, so
        /// no response reaches the caller.
        /// </summary>
        internal void AddReq<T>(T cmd)
        {
            var usbReq = new UsbRequest();
            typeof (UsbRequest).GetProperties().Single(p => p.PropertyType == typeof(T)).SetValue(usbReq, cmd, null);
            m_requests.Add(usbReq);
        }

        #endregion

        #region IDeviceExtended Members

        public IPowerControl Power_3V
        {
            get { return m_power_3V; }
        }

        public IPowerControl Power_5V
        {
            get { return m_power_5V; }
        }

        /// <summary>
        /// TimeSpan ticks are 100 ns, so dividing by 10 gives microseconds; for example, 1.5 ms is
        /// 15000 ticks and is sent as 1500. Anything above Int32.MaxValue microseconds, about 35.8
        /// minutes, throws.
        /// </summary>
        static internal uint ConvertTimeToUs(TimeSpan duration)
        {           
            long totalTimeTicks = duration.Ticks / 10;
            if (totalTimeTicks > Int32.MaxValue)
            {
                throw new Exception("Delay is too large");
            }
            return (uint)totalTimeTicks;
        }
       
        public IFuture DelayAsync(TimeSpan duration)
        {
            uint totalTimeUs = ConvertTimeToUs(duration);
            m_requests.Add(new UsbRequest { delayReq = new DelayRequest { WaitTimeUs = totalTimeUs } });
            return new HelperFuture(this);

        }

        /// <summary>
        /// Queues an exception query; its handler reads the exceptResp at this call's position
        /// among the exception responses.
        /// </summary>
        public  IFuture<ErrorEnum> CheckExceptionAsync()
        {
            int currentIdx = m_exceptIdx++;
            m_requests.Add(new UsbRequest { exceptReq = new ExceptRequest { } });
            HelperFuture<ErrorEnum> Result = new HelperFuture<ErrorEnum>(this);
            m_resultHandlers.Add(delegate(UsbResponse[] res)
            {
                Result.Set(res.Where(x => x.exceptResp != null).Skip(currentIdx).First().exceptResp.error);
            });
            return Result;
        }

        /// <summary>
        /// Sends the queued batch: Start with the current tag goes first and Execute with the same
        /// tag goes last, replies are read up to the done response, the done tag must match, and
        /// any response carrying an error throws before handlers run. On success each handler gets
        /// a new array of all responses. On success or failure the batch is cleared and the tag
        /// advances, so a failed batch is never resent.
        /// </summary>
        public void AsyncExecute()
        {
            try
            {
                m_requests.Insert(0, new UsbRequest { startReq = new Start { tag = m_execTag } });
                m_requests.Add(new UsbRequest { execReq = new Execute { tag = m_execTag } });
                var resp = m_device.DoTransaction(m_requests, x => x.doneResp != null);
                // Single throws if the reply holds no done response or more than one.
                UsbResponse doneResponse = resp.Single(x => x.doneResp != null);
                if (doneResponse.doneResp.tag != m_execTag) throw new Exception("Invalid Response");
                var firstException = resp.FirstOrDefault(x => x.error != ErrorEnum.NoError);
                if (firstException != null)
                {
                    // The message is the enum name of the first error value found.
                    throw new Exception(Enum.GetName(typeof(ErrorEnum), firstException.error));
                }
                m_resultHandlers.ForEach(h => h(resp.ToArray()));
            }
            catch
            {
                m_lastDirection = SpiDirection.Undefined;
                throw;
            }
            finally
            {
                clearSession();
                ++m_execTag;
            }
        }

        private Thread m_execThread;
        private IAsyncResult m_execResult;
        private Action m_execAction;
        public II2c I2c
        {
            get { return m_i2c; }
        }

        /// <summary>
        /// Runs AsyncExecute on the thread pool. Requests queued before EndAsyncExecute returns go
        /// into the same shared lists the run is reading, and the run clears those lists when it
        /// ends.
        /// </summary>
        public void BeginAsyncExecute()
        {
            m_execAction = () => { AsyncExecute(); };
            // Runs the batch on a thread-pool task. EndAsyncExecute rethrows any exception
            // from that run.
            m_execResult = Task.Run(m_execAction);
        }

        /// <summary>
        /// Blocks until the task started by BeginAsyncExecute finishes, so BeginAsyncExecute must
        /// have been called first.
        /// </summary>
        public void EndAsyncExecute()
        {
            ((Task)m_execResult).GetAwaiter().GetResult();
        }

        GpioPin m_power_3V;
        GpioPin m_power_5V;
        GpioPin m_internalPullup;
        I2C m_i2c;

        #region ISpiGpio ISpi IGpio IDevice Members

        public ISpiGpio SpiGpio
        {
            get { return m_spiGpio; }
        }

        public ISpi Spi
        {
            get { return m_spi; }
        }
        #endregion
        #endregion
    }
}
