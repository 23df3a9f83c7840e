namespace ClientMap
{
    /// <summary>
    /// Mutable defaults for the split layout, the list heights and the zoom levels used when
    /// centring on an object or a driver.
    /// </summary>
    internal static class Preferences
    {
        /// <summary>
        /// the splitter position between map and object list
        /// </summary>
        public static float ObjectSplitterPosition = 150f;

        /// <summary>
        /// height of the object list (includes y-offset)
        /// </summary>
        public static int ObjectListHeight = 0;

        /// <summary>
        /// is the view combined or separat
        /// </summary>
        public static bool CombinedView = true;

        /// <summary>
        /// is the driver view combined with the objects
        /// </summary>
        public static bool CombinedViewDriver = true;

        /// <summary>
        /// height of the driver list (includes y-offset)
        /// </summary>
        public static int DriverListHeight = 0;

        /// <summary>
        /// default zoom level for the driver
        /// </summary>
        public static double ZoomLevelForDriver = 14.0;

        /// <summary>
        /// default zoom level for the object
        /// </summary>
        public static double ZoomLevelForObject = 14.0;
        
        /// <summary>
        /// preseting the history view in the menu
        /// </summary>
        public static int HistoryViewMode = 0;
    }
}
