/*
 * Declares more WMPLib dispatch interfaces: IWMPControls2, which is the playback controls plus a
 * step method, and three generations of the player core. IWMPCore holds the base player members,
 * IWMPCore2 adds dvd at DispId 40, and IWMPCore3 adds newPlaylist and newMedia at DispIds 41 and
 * 42. Each shared member keeps one DispId across all three cores. A core hands out its controls,
 * settings, media and playlist objects through properties typed with other WMPLib interfaces.
 * Moving from one generation to the next is a cast that queries the same COM object for another
 * Guid.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Interop.WMPLib
{
    /// <summary>
    /// Every member shared with IWMPControls keeps its DispId, so code written against either
    /// interface invokes the same dispatch IDs.
    /// </summary>
    [ComImport, Guid("6F030D25-0890-480F-9775-1F7E40AB5B8E"), TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWMPControls2
    {
        [DispId(62)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool isAvailable([MarshalAs(UnmanagedType.BStr)] string bstrItem);
        [DispId(51)]
        void play();
        [DispId(52)]
        void stop();
        [DispId(53)]
        void pause();
        [DispId(54)]
        void fastForward();
        [DispId(55)]
        void fastReverse();
        [DispId(63)]
        void playItem(IWMPMedia pIWMPMedia);
        [DispId(59)]
        void previous();
        [DispId(58)]
        void next();
        IWMPMedia currentItem { [DispId(60)] get; [DispId(60)] set; }
        int currentMarker { [DispId(61)] get; [DispId(61)] set; }
        /// <summary>
        /// DispId 64 matches step in IWMPControls3, and the integer is passed to Invoke by value.
        /// </summary>
        [DispId(64)]
        void step(int lStep);
        double currentPosition { [DispId(56)] get; [DispId(56)] set; }
        string currentPositionString { [DispId(57)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }

    /// <summary>
    /// The Guid differs from IWMPCore's, so a cast to this type fails with InvalidCastException
    /// when the COM object does not implement it.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), Guid("BC17E5B7-7561-4C18-BB90-17D485775659"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWMPCore2
    {
        /// <summary>
        /// One DispId serves both get and set, and the string crosses as a BSTR in each direction.
        /// </summary>
        string URL { [DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1)] set; }
        WMPOpenState openState { [DispId(2)] get; }
        [DispId(3)]
        void close();
        /// <summary>
        /// The property is typed as IWMPControls. To reach step or the audio-language members, cast
        /// the returned object to IWMPControls2 or IWMPControls3, which queries for that
        /// interface's Guid.
        /// </summary>
        IWMPControls controls { [DispId(4)] get; }
        IWMPSettings settings { [DispId(5)] get; }
        IWMPMedia currentMedia { [DispId(6)] get; [DispId(6)] set; }
        IWMPNetwork network { [DispId(7)] get; }
        IWMPMediaCollection mediaCollection { [DispId(8)] get; }
        IWMPPlaylistCollection playlistCollection { [DispId(9)] get; }
        WMPPlayState playState { [DispId(10)] get; }
        string versionInfo { [DispId(11)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(12)]
        void launchURL([MarshalAs(UnmanagedType.BStr)] string bstrURL);
        IWMPPlaylist currentPlaylist { [DispId(13)] get; [DispId(13)] set; }
        IWMPCdromCollection cdromCollection { [DispId(14)] get; }
        /// <summary>
        /// isOnline is declared ahead of closedCaption despite its higher DispId. For a dispatch
        /// interface only the DispId counts, so this order has no effect.
        /// </summary>
        bool isOnline { [DispId(16)] [return: MarshalAs(UnmanagedType.VariantBool)] get; }
        IWMPClosedCaption closedCaption { [DispId(15)] get; }
        IWMPDVD dvd { [DispId(40)] get; }
        IWMPError Error { [DispId(17)] get; }
        string status { [DispId(18)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }

    [ComImport, Guid("7587C667-628F-499F-88E7-6A6F4E888464"), TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWMPCore3
    {
        string URL { [DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1)] set; }
        WMPOpenState openState { [DispId(2)] get; }
        [DispId(3)]
        void close();
        IWMPControls controls { [DispId(4)] get; }
        IWMPSettings settings { [DispId(5)] get; }
        IWMPMedia currentMedia { [DispId(6)] get; [DispId(6)] set; }
        IWMPNetwork network { [DispId(7)] get; }
        IWMPMediaCollection mediaCollection { [DispId(8)] get; }
        IWMPPlaylistCollection playlistCollection { [DispId(9)] get; }
        WMPPlayState playState { [DispId(10)] get; }
        string versionInfo { [DispId(11)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(12)]
        void launchURL([MarshalAs(UnmanagedType.BStr)] string bstrURL);
        IWMPPlaylist currentPlaylist { [DispId(13)] get; [DispId(13)] set; }
        IWMPCdromCollection cdromCollection { [DispId(14)] get; }
        bool isOnline { [DispId(16)] [return: MarshalAs(UnmanagedType.VariantBool)] get; }
        IWMPClosedCaption closedCaption { [DispId(15)] get; }
        IWMPDVD dvd { [DispId(40)] get; }
        IWMPError Error { [DispId(17)] get; }
        string status { [DispId(18)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// Both strings go to Invoke as BSTRs, and the result is the returned COM object exposed
        /// through the declared interface.
        /// </summary>
        [DispId(41)]
        IWMPPlaylist newPlaylist([MarshalAs(UnmanagedType.BStr)] string bstrName, [MarshalAs(UnmanagedType.BStr)] string bstrURL);
        [DispId(42)]
        IWMPMedia newMedia([MarshalAs(UnmanagedType.BStr)] string bstrURL);
    }

    /// <summary>
    /// This is the base core. IWMPCore2 and IWMPCore3 repeat all of its members under the same
    /// DispIds rather than inherit them, since none of these declarations lists a base interface.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), Guid("D84CCA99-CCE2-11D2-9ECC-0000F8085981"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWMPCore
    {
        string URL { [DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1)] set; }
        WMPLib.WMPOpenState openState { [DispId(2)] get; }
        [DispId(3)]
        void close();
        IWMPControls controls { [DispId(4)] get; }
        IWMPSettings settings { [DispId(5)] get; }
        IWMPMedia currentMedia { [DispId(6)] get; [DispId(6)] set; }
        IWMPNetwork network { [DispId(7)] get; }
        IWMPMediaCollection mediaCollection { [DispId(8)] get; }
        IWMPPlaylistCollection playlistCollection { [DispId(9)] get; }
        WMPPlayState playState { [DispId(10)] get; }
        string versionInfo { [DispId(11)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(12)]
        void launchURL([MarshalAs(UnmanagedType.BStr)] string bstrURL);
        IWMPPlaylist currentPlaylist { [DispId(13)] get; [DispId(13)] set; }
        IWMPCdromCollection cdromCollection { [DispId(14)] get; }
        bool isOnline { [DispId(16)] [return: MarshalAs(UnmanagedType.VariantBool)] get; }
        IWMPClosedCaption closedCaption { [DispId(15)] get; }
        IWMPError Error { [DispId(17)] get; }
        string status { [DispId(18)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
}
