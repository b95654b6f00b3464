namespace Divine_Justice_Zero.Sistema
{
    /// <summary>
    /// A value that represents what action should be taken by the system in response to the save device being removed.
    /// </summary>
    public enum StorageDeviceSelectorEventResponse
    {
        /// <summary>
        /// No storage device has been selected by the user.
        /// </summary>
        None,

        /// <summary>
        /// Prompts the user to select a storage device.
        /// </summary>
        Prompt,

        /// <summary>
        /// No storage device has been selected by the user, but the system requires one.
        /// </summary>
        Force
    }
}
