/*
 * Declares two late-bound COM interfaces that let managed code drive a native media object through
 * IDispatch: one exposes transport actions and read-only state, the other exposes disc menu
 * navigation. Each action on the transport interface takes an instance id that names the target
 * instance, and results come back through out parameters rather than return values. Strings cross
 * the boundary as BSTRs and flags as VARIANT_BOOL.
 */
namespace Interop.WMPLib
{
    using System;
    using System.Runtime;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security;

    /// <summary>
    /// The Guid is the interface id the runtime requests via QueryInterface when a COM object is
    /// cast to this type. Because the interface is dispatch-only, every call goes through
    /// IDispatch::Invoke using the member's DispId, so each DispId must match the native object's,
    /// while member order here does not matter.
    /// </summary>
    [Guid("4E195DB1-9E29-47fc-9CE1-DE9937D32925")]
    [TypeLibType(4160)]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWMPDMRAVTransportService
    {
        /// <summary>
        /// The endpoint argument is marshaled as a raw IUnknown pointer, so any COM-visible object
        /// can be passed. The URI and its metadata are sent as BSTRs.
        /// </summary>
        [DispId(0x1f)]
        void SetAVTransportURI(
			[In] [MarshalAs(UnmanagedType.IUnknown)] object punkRemoteEndpointInfo, 
			[In] uint ulInstanceID, 
			[In] [MarshalAs(UnmanagedType.BStr)] string bstrCurrentURI, 
			[In] [MarshalAs(UnmanagedType.BStr)] string bstrCurrentURIMetaData);

        /// <summary>
        /// All nine results arrive through out parameters. The marshaler turns each returned BSTR
        /// into a managed string and releases the native copy. The track count is a plain unsigned
        /// integer.
        /// </summary>
        [DispId(0x21)]
        void GetMediaInfo(
			[In] uint ulInstanceID, 
			out uint pulNumTracks, 
			[Out, MarshalAs(UnmanagedType.BStr)] out string pbstrMediaDuration, 
			[Out, MarshalAs(UnmanagedType.BStr)] out string pbstrCurrentURI, 
			[Out, MarshalAs(UnmanagedType.BStr)] out string pbstrCurrentURIMetaData, 
			[Out, MarshalAs(UnmanagedType.BStr)] out string pbstrNextURI, 
			[Out, MarshalAs(UnmanagedType.BStr)] out string pNextURIMetaData, 
			[Out, MarshalAs(UnmanagedType.BStr)] out string pbstrPlayMedium, 
			[Out, MarshalAs(UnmanagedType.BStr)] out string pbstrRecordMedium, 
			[Out, MarshalAs(UnmanagedType.BStr)] out string pbstrWriteStatus);

        [DispId(0x22)]
        void GetTransportInfo(
			[In] uint ulInstanceID, 
			[Out, MarshalAs(UnmanagedType.BStr)] out string pbstrCurrentTransportState, 
			[Out, MarshalAs(UnmanagedType.BStr)] out string pbstrCurrentTransportStatus, 
			[Out, MarshalAs(UnmanagedType.BStr)] out string pbstrCurrentSpeed);

        /// <summary>
        /// The track number is unsigned, but the relative and absolute counters are signed,
        /// matching the int type of the RelativeCounterPosition and AbsoluteCounterPosition
        /// properties.
        /// </summary>
        [DispId(0x23)]
        void GetPositionInfo(
			[In] uint ulInstanceID, out uint pTrack, 
			[Out, MarshalAs(UnmanagedType.BStr)] out string pbstrTrackDuration, 
			[Out, MarshalAs(UnmanagedType.BStr)] out string pbstrTrackMetaData, 
			[Out, MarshalAs(UnmanagedType.BStr)] out string pbstrTrackURI, 
			[Out, MarshalAs(UnmanagedType.BStr)] out string pbstrRelTime, 
			[Out, MarshalAs(UnmanagedType.BStr)] out string pbstrAbsTime, 
			out int plRelCount, 
			out int plAbsCount);

        [DispId(0x24)]
        void GetDeviceCapabilities(
			[In] uint ulInstanceID, 
			[Out, MarshalAs(UnmanagedType.BStr)] out string pbstrPlayMedia, 
			[Out, MarshalAs(UnmanagedType.BStr)] out string pbstrRecMedia, 
			[Out, MarshalAs(UnmanagedType.BStr)] out string pbstrRecQualityModes);

        [DispId(0x25)]
        void GetTransportSettings(
			[In] uint ulInstanceID, 
			[Out, MarshalAs(UnmanagedType.BStr)] out string pbstrPlayMode, 
			[Out, MarshalAs(UnmanagedType.BStr)] out string pbstrRecQualityMode);

        /// <summary>
        /// Under IDispatch the DispId, not the managed name, selects the native member, so
        /// lowercase names such as stop, play and next still bind correctly.
        /// </summary>
        [DispId(0x26)]
        void stop([In] uint ulInstanceID);

        /// <summary>
        /// The playback speed is passed as a string rather than a number, and it is forwarded
        /// unchanged for the native object to interpret.
        /// </summary>
        [DispId(0x27)]
        void play([In] uint ulInstanceID, [In, MarshalAs(UnmanagedType.BStr)] string bstrSpeed);

        /// <summary>
        /// Written in decimal, 40 equals 0x28, which fills the gap between play at 0x27 and Seek at
        /// 0x29.
        /// </summary>
        [DispId(40)]
        void pause([In] uint ulInstanceID);

        /// <summary>
        /// The unit and the target are both passed through as strings. No parsing or checking
        /// happens on the managed side.
        /// </summary>
        [DispId(0x29)]
        void Seek(
			[In] uint ulInstanceID, 
			[In, MarshalAs(UnmanagedType.BStr)] string bstrUnit, 
			[In, MarshalAs(UnmanagedType.BStr)] string bstrTarget);

        [DispId(0x2a)]
        void next([In] uint ulInstanceID);

        [DispId(0x2b)]
        void previous([In] uint ulInstanceID);

        /// <summary>
        /// Because the parameter is ref with In and Out, the caller's current string is sent to the
        /// object and the variable is then overwritten with the string the object returns.
        /// </summary>
        [DispId(0x2c)]
        void GetCurrentTransportActions(
			[In] uint ulInstanceID, 
			[In, Out, MarshalAs(UnmanagedType.BStr)] ref string pbstrActions);

        /// <summary>
        /// Each property from here on is get-only and has its own DispId, so these values can be
        /// read but never assigned through this interface.
        /// </summary>
        uint A_ARG_TYPE_InstanceID { [DispId(30)] get; }

        string A_ARG_TYPE_SeekMode { [DispId(0x1c)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        string A_ARG_TYPE_SeekTarget { [DispId(0x1d)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// The counter properties are signed ints, while the track properties (CurrentTrack,
        /// NumberOfTracks) are unsigned.
        /// </summary>
        int AbsoluteCounterPosition { [DispId(0x19)] get; }

        string AbsoluteTimePosition { [DispId(0x17)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        string AVTransportURI { [DispId(0x12)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        string AVTransportURIMetaData { [DispId(0x13)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        string CurrentMediaDuration { [DispId(15)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        string CurrentPlayMode { [DispId(7)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        string CurrentProtocolInfo { [DispId(0x2d)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        string CurrentRecordQualityMode { [DispId(10)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        uint CurrentTrack { [DispId(13)] get; }

        string CurrentTrackDuration { [DispId(14)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        string CurrentTrackMetaData { [DispId(0x10)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        string CurrentTrackURI { [DispId(0x11)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        string CurrentTransportActions { [DispId(0x1a)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        string LastChange { [DispId(0x1b)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        string NextAVTransportURI { [DispId(20)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        string NextAVTransportURIMetaData { [DispId(0x15)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        uint NumberOfTracks { [DispId(12)] get; }

        string PlaybackStorageMedium { [DispId(3)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        string PossiblePlaybackStorageMedia { [DispId(5)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        string PossibleRecordQualityModes { [DispId(11)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        string PossibleRecordStorageMedia { [DispId(6)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        string RecordMediumWriteStatus { [DispId(9)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        string RecordStorageMedium { [DispId(4)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        int RelativeCounterPosition { [DispId(0x18)] get; }

        string RelativeTimePosition { [DispId(0x16)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        string TransportPlaySpeed { [DispId(8)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        string TransportState { [DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        string TransportStatus { [DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    }

    /// <summary>
    /// This interface has its own interface id, so it is reached by a separate cast of the COM
    /// object. The same DispId-based dispatch rules apply to it.
    /// </summary>
    [Guid("8DA61686-4668-4A5C-AE5D-803193293DBE")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(4160)]
    public interface IWMPDVD
    {
        /// <summary>
        /// The native VARIANT_BOOL result is converted to a managed bool. The item to test is named
        /// by a BSTR string.
        /// </summary>
        [DispId(0x3e9)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool isAvailable([In, MarshalAs(UnmanagedType.BStr)] string bstrItem);

        [DispId(0x3eb)]
        void topMenu();

        [DispId(0x3ec)]
        void titleMenu();

        [DispId(0x3ed)]
        void back();

        [DispId(0x3ee)]
        void resume();

        /// <summary>
        /// The domain property is read-only and comes back as a BSTR.
        /// </summary>
        string domain { [DispId(0x3ea)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    }
}
