/*
 * Declares COM interop types: four IDispatch interfaces known only by their GUIDs, and six
 * int-backed enums that give names to the integer codes for play, open, playlist-change,
 * string-collection-change, burn and device states. With ComImport, the runtime binds each
 * interface to a COM object through its GUID.
 */
namespace Interop.WMPLib
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Dual interfaces that the other interfaces and the events hand out. No caller uses a member of
    /// them, so they are declared with their identities only.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType((short) 0x1040), Guid("D5F0F4F1-130C-11D3-B14E-00C04F79FAA6")]
    public interface IWMPPlaylist
    {
    }

    /// <summary>
    /// As with the other three interfaces, this Guid must equal the COM interface's IID. If it
    /// differs, casting a returned COM object to this type fails.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType((short) 0x1040), Guid("9104D1AB-80C9-4FED-ABF0-2E6417A6DF14")]
    public interface IWMPSettings
    {
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType((short) 0x1040), Guid("4F2DF574-C588-11D3-9ED0-00C04FB6E937")]
    public interface IWMPClosedCaption
    {
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType((short) 0x1040), Guid("3614C646-3B3B-4DE7-A81E-930E3F2127B3")]
    public interface IWMPErrorItem
    {
    }

    /// <summary>
    /// Each member has an explicit value, so every name keeps its integer code. Casting an int
    /// outside 0 to 12 to this type still succeeds and gives an unnamed value.
    /// </summary>
    [TypeLibType((short) 0)]
    public enum WMPPlayState
    {
        wmppsUndefined = 0,
        wmppsStopped = 1,
        wmppsPaused = 2,
        wmppsPlaying = 3,
        wmppsScanForward = 4,
        wmppsScanReverse = 5,
        wmppsBuffering = 6,
        wmppsWaiting = 7,
        wmppsMediaEnded = 8,
        wmppsTransitioning = 9,
        wmppsReady = 10,
        wmppsReconnecting = 11,
        wmppsLast = 12
    }

    /// <summary>
    /// Codes 14 to 19 form Begin/End pairs for the codec, license and individualization steps.
    /// </summary>
    [TypeLibType((short) 0)]
    public enum WMPOpenState
    {
        wmposUndefined = 0,
        wmposPlaylistChanging = 1,
        wmposPlaylistLocating = 2,
        wmposPlaylistConnecting = 3,
        wmposPlaylistLoading = 4,
        wmposPlaylistOpening = 5,
        wmposPlaylistOpenNoMedia = 6,
        wmposPlaylistChanged = 7,
        wmposMediaChanging = 8,
        wmposMediaLocating = 9,
        wmposMediaConnecting = 10,
        wmposMediaLoading = 11,
        wmposMediaOpening = 12,
        wmposMediaOpen = 13,
        wmposBeginCodecAcquisition = 14,
        wmposEndCodecAcquisition = 15,
        wmposBeginLicenseAcquisition = 16,
        wmposEndLicenseAcquisition = 17,
        wmposBeginIndividualization = 18,
        wmposEndIndividualization = 19,
        wmposMediaWaiting = 20,
        wmposOpeningUnknownURL = 21
    }

    [TypeLibType((short) 0)]
    public enum WMPPlaylistChangeEventType
    {
        wmplcUnknown = 0,
        wmplcClear = 1,
        wmplcInfoChange = 2,
        wmplcMove = 3,
        wmplcDelete = 4,
        wmplcInsert = 5,
        wmplcAppend = 6,
        wmplcPrivate = 7,
        wmplcNameChange = 8,
        wmplcMorph = 9,
        wmplcSort = 10,
        wmplcLast = 11
    }

    /// <summary>
    /// BeginUpdates (5) and EndUpdates (6) mark the start and end of a span rather than one change.
    /// </summary>
    [TypeLibType((short) 0)]
    public enum WMPStringCollectionChangeEventType
    {
        wmpsccetUnknown = 0,
        wmpsccetInsert = 1,
        wmpsccetChange = 2,
        wmpsccetDelete = 3,
        wmpsccetClear = 4,
        wmpsccetBeginUpdates = 5,
        wmpsccetEndUpdates = 6
    }

    /// <summary>
    /// Unlike the play-state, playlist-change and device-status enums, this one has no Last member;
    /// its highest code is 9.
    /// </summary>
    [TypeLibType((short) 0)]
    public enum WMPBurnState
    {
        wmpbsUnknown = 0,
        wmpbsBusy = 1,
        wmpbsReady = 2,
        wmpbsWaitingForDisc = 3,
        wmpbsRefreshStatusPending = 4,
        wmpbsPreparingToBurn = 5,
        wmpbsBurning = 6,
        wmpbsStopped = 7,
        wmpbsErasing = 8,
        wmpbsDownloading = 9
    }

    [TypeLibType((short) 0)]
    public enum WMPDeviceStatus
    {
        wmpdsUnknown = 0,
        wmpdsPartnershipExists = 1,
        wmpdsPartnershipDeclined = 2,
        wmpdsPartnershipAnother = 3,
        wmpdsManualDevice = 4,
        wmpdsNewDevice = 5,
        wmpdsLast = 6
    }
}
