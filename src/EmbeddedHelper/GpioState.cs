namespace EmbeddedHelper
{
    /// <summary>
    /// Represents a GPIO's logical state.
    /// </summary>
    public enum GpioState
    {
        /// <summary>
        /// Values equal helper.PinLevel, so a cast converts directly in either direction.
        /// </summary>
        Low = (int)helper.PinLevel.Low,
        High = (int)helper.PinLevel.High
    }
}
