namespace WatchBPOffice.Decode
{
    public enum DeviceNameEnum
    {
        /// <summary>
        /// Listed first, so none is 0 and is the default of any unassigned DeviceNameEnum value.
        /// </summary>
        none,
        /// <summary>
        /// BT-040
        /// </summary>
        BT040,
        /// <summary>
        /// BT-0C0
        /// </summary>
        BT0c0,
        /// <summary>
        /// BT-030
        /// </summary>
        BT030,
        /// <summary>
        /// BT-0C2
        /// </summary>
        BT0c2,
        /// <summary>
        /// BT-032
        /// </summary>
        BT032
    }
}
