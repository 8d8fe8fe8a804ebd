namespace MegaTron.Service.Support
{
    /// <summary>
    /// Log file type
    /// </summary>
    public enum LogFileType
    {
        /// <summary>
        /// Unknown is first, so it is the default value 0.
        /// </summary>
        Unknown,
        Gpnc,
        GpncEncrypted,
        MegaTron,
        MegaTronEncrypted,
        FabVuelous
    }
}
