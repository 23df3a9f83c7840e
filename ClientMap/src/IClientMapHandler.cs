using System;
using System.Runtime.InteropServices;

namespace ClientMap
{
    /// <summary>
    /// To allow .net events to occur in the VB6 Domain, we need to supplie a delegate that returns a datatype that 
    /// is compatible in the VB6 domain, since VB6 doesn't understand the Generic collection Structure.
    /// </summary>
    /// <param name="data">Byte array containing the data.</param>
    /// <param name="Count">Number of bytes in the array</param>
    public delegate void TExternalLogger(byte[] data, int Count);

    /// <summary>
    /// The fixed GUID and DispIds identify this interface to COM clients. Changing them or
    /// reordering members breaks existing callers.
    /// </summary>
    [Guid("311E1BD8-9124-446E-B2EA-2C3630DE0B2A")]
    public interface IClientMapHandler
    {
        [DispId(1)]
        void SetParent(uint AHandle);
        [DispId(2)]
        void SetSize(int AWidth, int AHeight);
        [DispId(3)]
        void Disable();
        /// <summary>
        /// Strings are passed as a raw pointer plus a length instead of a managed string, so the
        /// caller owns the memory, which must stay valid for the call.
        /// </summary>
        [DispId(4)]
        void SetURL(IntPtr AURL, int ALen);
        [DispId(5)]
        void SetLanguage(IntPtr ALanguage, int ALen);
        /// <summary>
        /// The pointer is the host's callback. It matches the TExternalLogger shape, taking a byte
        /// array and a count, because the host cannot consume generic .NET types.
        /// </summary>
        [DispId(6)]
        void SetLogger(IntPtr ALogger);
        /* ZONE LIST interface */
        [DispId(7)]
        void InitDriverZones(uint AHandle);
        [DispId(8)]
        void ClearDriverList();
        [DispId(9)]
        void AddDriverZoneToList(IntPtr AName, int ANameLen, int AZoneID, bool AChecked);
        [DispId(10)]
        void SetOnItemChecked(IntPtr AOnItemChecked);
        [DispId(11)]
        void SetZoneListSize(int AWidth, int AHeight);
        [DispId(12)]
        void SetDriverID(int ADriverID);
        [DispId(13)]
        void SetZoneListState(bool AEnabled);
        /* Configuration stuff */
        [DispId(14)]
        void SetConfiguration(int AConfigurationID, bool AApply);
    }


    /// <summary>
    /// The same byte-array-plus-count shape as TExternalLogger, used to pass the generated SQL back
    /// to the host.
    /// </summary>
    public delegate void TOnZoneChecked(byte[] data, int Count);
}
