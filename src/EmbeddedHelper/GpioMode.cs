namespace EmbeddedHelper
{
    /// <summary>
    /// Represents a GPIO's operating mode.
    /// </summary>
    public enum GpioMode
    {
        /// <summary>
        /// Corresponds to Input.
        /// </summary>
        Input = (int)helper.IoMode.IoMode_In,

        /// <summary>
        /// Corresponds to InputPullup.
        /// </summary>
        InputPullup = (int)helper.IoMode.IoMode_InPullup,

        /// <summary>
        /// Corresponds to OutputPushPull.
        /// </summary>
        OutputPushPull = (int)helper.IoMode.IoMode_OutPushPull,

        /// <summary>
        /// Corresponds to OutputOpenDrain.
        /// </summary>
        OutputOpenDrain = (int)helper.IoMode.IoMode_OutOpenDrain
    }
}
