namespace EmbeddedHelper
{
    /// <summary>
    /// representation of the trigger types, an interrupt can trigger on
    /// </summary>
    public enum TriggerType
    {
        /// <summary>
        /// Corresponds to LowLevel.
        /// </summary>
        LowLevel = (int)helper.TriggerType.LowLevel,

        /// <summary>
        /// Corresponds to HighLevel.
        /// </summary>
        HighLevel = (int)helper.TriggerType.HighLevel,

        /// <summary>
        /// Corresponds to RisingEdge.
        /// </summary>
        RisingEdge = (int)helper.TriggerType.RisingEdge,

        /// <summary>
        /// Corresponds to FallingEdge.
        /// </summary>
        FallingEdge = (int)helper.TriggerType.FallingEdge
    }
}
