using System;

namespace EmbeddedHelper
{
    /// <summary>
    /// Represents a connection to an embedded adapter module.
    /// <para>
    /// An embedded little helper provides the communication interfaces I2C and SPI for a host computer
    /// that is not capable of implementing both. This enables them to access an embedded system via its I2C
    /// or SPI peripheral by using the embedded little helper as an adapter.
    /// </para>
    /// </summary>
    /// <remarks>
    /// To preserve memory on the embedded little helper, the only way to perform commands is to build a chain of commands
    /// so that the device can process a list of instructions immediately by completing and then starting the next one.
    /// Therefore, all methods called are not actually executed, but building the chain of commands. Futures are returned to allow
    /// the use of the executed data after all commands are executed. The AsyncExecute() method has to be called to start
    /// the execution of all the commands set before. Afterwards, all values of the returned Future objects are available.
    /// Communications exceptions reported by the targeted device will also be reported after AsyncExecute() has finished.
    /// Calling AsyncExecute() after any return of the device with an exception is pending will result in exceptions. The communication has
    /// to be terminated by calling a void Future method (no return value) or a Future.Evaluate() on one of the returned Futures.
    /// </remarks>
    public interface IEmbeddedLittleHelper : IDeviceIdentification
    {
        /// <summary>
        /// Gets the <see cref="ISpi" /> object.
        /// <para>
        /// Use this object to call the SPI methods of the embedded little helper.
        /// </para>
        ///
        /// </summary>
        /// <value> The SPI access. </value>
        ISpi Spi { get; }

        /// <summary>
        /// Gets the II2c I2C access. </summary>
        /// <value> The I2C access. </value>
        II2c I2c { get; }

        /// <summary>
        /// Gets the corresponding number of <see cref="IGpio" /> interfaces of the embedded little helper.
        /// <para>
        /// Use them to call the GPIO methods of the embedded little helper.
        /// </para>
        /// <para>
        /// Please note: Only one IGpio object per GPIO pin must exist at a time. Creating more than one will result in undefined behavior!
        /// </para>
        /// </summary>
        /// <value> The gpio. </value>
        IGpio[] Gpio { get; }

        /// <summary>
        /// Suspends the embedded little helper for a specific amount of time.
        /// </summary>
        /// <returns> An empty Future.</returns>
        /// <param name="duration">Duration to suspend.</param>
        /// <remarks>
        /// Calling evaluate or executing the chain of commands will resume after a tolerance delay is elapsed. The delay time
        /// will be awaited with normal precision, the time after that will be busy-waited.
        /// </remarks>
        IFuture DelayAsync(TimeSpan duration);

        /// <summary>
        /// Queues a request whose result is the device's error code as a helper.ErrorEnum. It
        /// resolves only after execution, like every other future.
        /// </summary>
        IFuture<helper.ErrorEnum> CheckExceptionAsync();

        #region internal Methods

        /// <summary>
        /// Starts the execution of all commands that are in the buffer for the embedded little helper.
        /// </summary>
        /// <remarks>
        /// Any pending communication will be closed. Returns are updated to contain values, if operations like read are part of the executed commands.
        /// </remarks>
        void AsyncExecute();

        /// <summary>
        /// Starts executing the queued commands. It is paired with EndAsyncExecute.
        /// </summary>
        void BeginAsyncExecute();

        /// <summary>
        /// Second half of the BeginAsyncExecute pair.
        /// </summary>
        void EndAsyncExecute();

        #endregion internal Methods
    }

    /// <summary>
    /// Adds the SPI pins as GPIOs. It is reachable only inside this assembly.
    /// </summary>
    internal interface IEmbeddedLittleHelperInternal : IEmbeddedLittleHelper
    {
        /// <summary>
        /// Gives GPIO access to the SPI pins.
        /// </summary>
        ISpiGpio SpiGpio { get; }
    }

    /// <summary>
    /// Represents a future that will lazy resolve once Evaluate() or AsyncExecute() is called.
    /// For AsyncExecute, see <see cref="IEmbeddedLittleHelper.AsyncExecute" />
    /// </summary>
    public interface IFuture
    {
        /// <summary>
        /// Causes the parent embedded little helper device object to execute all previous commands and thereby resolving the future.
        /// </summary>
        void Evaluate();
    }

    /// <summary>
    /// A generic version of <see cref="IFuture" />
    /// <para>
    /// An Action on the Result Value of this Future will be called after the Future resolved.
    /// </para>
    /// </summary>
    public interface IFuture<T>
    {
        /// <summary>
        /// Causes the parent embedded little helper device object to execute all previous commands and thereby resolving the future.
        /// </summary>
        /// <returns>The resulting value of the future</returns>
        T Evaluate();

        /// <summary>
        /// Gets the current result value.
        /// <para>
        /// If the Future was not resolved yet, the result type's default value will be returned.
        /// </para>
        /// </summary>
        /// <value> The value. </value>
        T Value { get; }

        /// <summary>
        /// Registers an action to call once the future resolved.
        /// </summary>
        void Then(Action<T> action);
    }

    /// <summary>
    /// Provides access to an I2C master of the embedded little helper
    /// </summary>
    /// <remarks>
    /// Instantiate this class through the <see cref="IEmbeddedLittleHelper.I2c" /> property.
    /// </remarks>
    public interface II2c
    {
        /// <summary>
        /// Reads data from an I2C slave.
        /// </summary>
        /// <remarks>
        /// A maximum of 61 bytes can be read per transfer
        /// </remarks>
        /// <param name="slaveAddress">The Slaves 7-Bit address.</param>
        /// <param name="bytesToRead">Number of bytes to read.</param>
        /// <returns>Data that is read from the Slave</returns>
        byte[] Read(byte slaveAddress, UInt32 bytesToRead);

        /// <summary>
        /// Reads data from an I2C slave.
        /// </summary>
        /// <remarks>
        /// A maximum of 61 bytes can be read per transfer
        /// </remarks>
        /// <param name="slaveAddress">The Slaves 7-Bit address.</param>
        /// <param name="bytesToRead">Number of bytes to read.</param>
        /// <returns>Data that is read from the Slave as a Future</returns>
        IFuture<byte[]> ReadAsync(byte slaveAddress, UInt32 bytesToRead);

        /// <summary>
        /// Write data to an I2C slave.
        /// </summary>
        /// <remarks>
        /// A maximum 62 bytes can be sent per transfer
        /// </remarks>
        /// <param name="slaveAddress">The Slaves 7-Bit address.</param>
        /// <param name="data">The data to write.</param>
        void Write(byte slaveAddress, byte[] data);

        /// <summary>
        /// Write data to an I2C slave.
        /// </summary>
        /// <remarks>
        /// A maximum 62 bytes can be sent per transfer
        /// </remarks>
        /// <param name="slaveAddress">The Slaves 7-Bit address.</param>
        /// <param name="data">The data to write.</param>
        IFuture WriteAsync(byte slaveAddress, byte[] data);

        /// <summary>
        /// Sets the I2C Data rate.
        /// </summary>
        /// <remarks>
        /// Remember that the communication speed should always accomplish the slowest clock access. Little Helper only supports Standard Mode i.e. 400KHz
        /// </remarks>
        /// <param name="SpeedInKHz">The speed to set in khz.</param>
        void SetSpeed(UInt32 SpeedInKHz);

        /// <summary>
        /// Sets the I2C Data rate.
        /// </summary>
        /// <remarks>
        /// Remember that the communication speed should always accomplish the slowest clock access. Little Helper only supports Standard Mode i.e. 400KHz
        /// </remarks>
        /// <param name="SpeedInKHz">The speed to set in khz.</param>
        IFuture SetSpeedAsync(UInt32 SpeedInKHz);

        /// <summary>
        /// write defaults to false here but to true in CheckAckAsync, so calling the two without
        /// the argument is not equivalent.
        /// </summary>
        bool CheckAck(byte slaveAddress, bool write = false);
        /// <summary>
        /// The result is available only after the chain is executed or Evaluate is called.
        /// </summary>
        IFuture<bool> CheckAckAsync(byte slaveAddress, bool write = true);

        /// <summary>
        /// Pull-up control for the I2C lines. See IPowerControl for the disable and re-enable
        /// pattern.
        /// </summary>
        IPowerControl InternalPullup { get; }
    }

    /// <summary>
    /// Provides access to an input GPIO. See <see cref="IModeChange" /> for how to change a GPIO's mode.
    /// </summary>
    /// <remarks>
    /// Please note: Services specific to the little helper are not provided by this interface,
    /// please refer to <see cref="IGpio" /> for a complete interface a GPIO can support.
    /// </remarks>
    public interface IInput
    {
        /// <summary>
        /// Gets the approriate state according to the current level
        /// </summary>
        /// <remarks>
        /// The level corresponds exactly to the value at the time of execution
        /// </remarks>
        GpioState Read();

        /// <summary>
        /// Gets the approriate state according to the current level
        /// </summary>
        /// <remarks>
        /// The level corresponds exactly to the value at the time of execution
        /// </remarks>
        IFuture<GpioState> ReadAsync();
    }

    /// <summary>
    /// Provides a GPIO's mode change functionality.
    /// </summary>
    public interface IModeChange
    {
        /// <summary>
        /// Sets a GPIO's operating mode.
        /// </summary>
        /// <remarks>
        /// High impedance can therefore be achieved by setting the mode to input
        /// </remarks>
        void SetMode(GpioMode mode);

        /// <summary>
        /// Sets a GPIO's operating mode.
        /// </summary>
        /// <remarks>
        /// High impedance can therefore be achieved by setting the mode to input
        /// </remarks>
        IFuture SetModeAsync(GpioMode mode);
    }

    /// <summary>
    /// Provides access to an output GPIO. See <see cref="IModeChange" /> for how to change a GPIO's mode.
    /// </summary>
    /// <remarks>
    /// Please note: Services specific to the little helper are not provided by this interface,
    /// please refer to <see cref="IGpio" /> for a complete interface a GPIO can support.
    /// </remarks>
    public interface IOutput
    {
        /// <summary>
        /// Writes the appropriate level according to the state
        /// </summary>
        void Write(GpioState state);

        /// <summary>
        /// Writes the appropriate level according to the state
        /// </summary>
        IFuture WriteAsync(GpioState state);
    }

    /// <summary>
    /// The power control interface is especially useful for enabling or disabling internal pull-ups on ports that do not have external pull-up resistors.
    /// </summary>
    /// <example>
    /// <code>
    /// foreach(var x in littleHelper.Gpio)
    ///     x.SetMode(GpioMode.InputPullup);
    ///
    /// // set the I2C lines to have no pullups for while the embedded helper is busy.
    /// // Important to re-enable after usage!
    /// littleHelper.I2c.InternalPullup.DisableAsync();
    /// littleHelper.I2c.ReadAsync(0x58, 2);
    /// littleHelper.I2c.InternalPullup.EnableAsync();
    /// littleHelper.AsyncExecute();
    /// </code>
    /// </example>
    public interface IPowerControl
    {
        /// <summary>
        /// Enables power on a certain memory mapped port
        /// </summary>
        void Enable();

        /// <summary>
        /// Enables power on a certain memory mapped port
        /// </summary>
        IFuture EnableAsync();

        /// <summary>
        /// Disables power on a certain memory mapped port
        /// </summary>
        void Disable();

        /// <summary>
        /// Disables power on a certain memory mapped port
        /// </summary>
        IFuture DisableAsync();
    }

    /// <summary>
    /// Provides GPIO access to the SPI pins of the Little Helper
    /// </summary>
    public interface ISpiGpio
    {
        /// <summary>
        /// Switches the SPI pins to GPIO use. Call it before using the pin objects below.
        /// </summary>
        void EnableGpio();

        /// <summary>
        /// The SPI clock pin used as a GPIO.
        /// </summary>
        IGpio SCK { get; }

        /// <summary>
        /// The SPI master-out pin used as a GPIO.
        /// </summary>
        IGpio MOSI { get; }

        /// <summary>
        /// The SPI master-in pin used as a GPIO.
        /// </summary>
        IGpio MISO { get; }

        /// <summary>
        /// The SPI slave select pin used as a GPIO.
        /// </summary>
        IGpio SS { get; }
    }

    /// <summary>
    /// Provides access to an SPI master of the embedded little helper.
    /// </summary>
    /// <remarks>
    /// Instantiate this class through the <see cref="IEmbeddedLittleHelper.Spi" /> property.
    /// </remarks>
    public interface ISpiMaster
    {
        /// <summary>
        /// Reads the read buffer, sends the <paramref name="writeData" />.
        /// </summary>
        /// <remarks>
        /// A maximum of 60 bytes can be read or written per transfer (also applies for each of the transfers in a chained transfer)
        /// </remarks>
        byte[] ReadWrite(byte[] writeData);

        /// <summary>
        /// Reads the read buffer, sends the <paramref name="writeData" />.
        /// </summary>
        /// <remarks>
        /// A maximum of 60 bytes can be read or written per transfer (also applies for each of the transfers in a chained transfer)
        /// </remarks>
        IFuture<byte[]> ReadWriteAsync(byte[] writeData);

        /// <summary>
        /// Sets the SPI master's clock speed.
        /// </summary>
        /// <param name="speedInKhz">Frequency.</param>
        /// <remarks>
        /// The maximum clock frequency is 60MHz at the moment
        /// </remarks>
        void SetSpeed(UInt32 speedInKhz);

        /// <summary>
        /// Sets the SPI master's clock speed.
        /// </summary>
        /// <param name="speedInKhz">Frequency.</param>
        /// <remarks>
        /// The maximum clock frequency is 60MHz at the moment
        /// </remarks>
        IFuture SetSpeedAsync(UInt32 speedInKhz);

        /// <summary>
        /// Sets the SPI master's operational mode.
        /// </summary>
        void SetMode(UInt32 mode);

        /// <summary>
        /// Sets the SPI master' operational mode.
        /// </summary>
        IFuture SetModeAsync(UInt32 mode);

        /// <summary>
        /// Enables or disables the automatic slave select (default it is handled manually)
        /// </summary>
        bool AutoSlaveSelectEnabled { get; set; }

        /// <summary>
        /// Gets a GPIO object that can be used to control a slave select pin according to <see cref="IOutput" />.
        /// </summary>
        /// <value> The slave select. </value>
        IOutput SlaveSelect { get; }
    }

    /// <summary>
    /// Lets the command chain wait for a pin condition.
    /// </summary>
    public interface ITrigger
    {
        /// <summary>
        /// Queues a wait for triggerType that lasts at most waitTime.
        /// </summary>
        IFuture WaitForTriggerAsync(TriggerType triggerType, TimeSpan waitTime);
    }

    /// <summary>
    /// Runs the adapter as an SPI slave.
    /// </summary>
    public interface ISpiSlave
    {
        /// <summary>
        /// Queues a slave transfer that sends writeData and resolves to the bytes received. The
        /// default timeout is a zero TimeSpan.
        /// </summary>
        IFuture<byte[]> SlaveReadWriteAsync(byte[] writeData, TimeSpan timeout = new TimeSpan());
    }

    /// <summary>
    /// Provides access to a GPIO of the embedded little helper: reading, writing, mode change and trigger waits.
    /// </summary>
    /// <remarks>
    /// Instantiate this class through the <see cref="IEmbeddedLittleHelper.Gpio" /> property.
    /// </remarks>
    public interface IGpio : IInput, IOutput, IModeChange, ITrigger
    {
    }

    /// <summary>
    /// Provides access to the SPI of the embedded little helper, as master and as slave.
    /// </summary>
    /// <remarks>
    /// Instantiate this class through the <see cref="IEmbeddedLittleHelper.Spi" /> property.
    /// </remarks>
    public interface ISpi : ISpiMaster, ISpiSlave
    {
    }
}
