/*
 * Declares the shared vocabulary of the driver manager: view modes, message kinds, event origins,
 * extra driver states, object states, a permission code and two callback signatures.
 */
namespace DriverManager
{
    public enum ManagerMode
    {
        None,
        Free,
        DriverSelection,
        ZoomToDriver,
        ZoomToObject,
        ZoomToObjectAndDriver,
        DrawZone
    }

    public enum MessageType
    {
        Timeout, StateChange, FinishEvent
    }

    /// <summary>
    /// Backed by byte, so each origin value converts to and from a single byte.
    /// </summary>
    public enum OriginType : byte
    {
        Driver,
        User
    }

    /// <summary>
    /// Driver states beyond the base states 1..5.
    /// </summary>
    public enum ExtendedState
    {
        Finish = 6,
        Error = 7
    }

    public delegate void TEventOperation(int Sender, int AEventID);
    public delegate void TLogOperation(string AMessage);

    public enum TObjectState
    {
        Unknown, Open, Close, Alarmed
    }

    public enum TPermission
    {
        /// <summary>
        /// The explicit value 22 makes the enum's underlying number for this permission 22.
        /// </summary>
        upChangeDriverSettings = 22
    }
} // namespace DriverManager
