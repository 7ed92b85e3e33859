/*
 * Declares the player's two COM event source interfaces, core and control, whose members are
 * matched by DispId. Also declares a .NET event interface for the control's notifications, tied to
 * its provider by ComEventInterface, the handler delegate types, and the provider for the core
 * notifications. The provider keeps at most one connection. The first handler added opens it and
 * advises a sink helper, and every handler is stored on that sink. Each removal that really
 * changes the sink lowers a count; a count of zero, Dispose or the finalizer unadvises the sink.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Interop.WMPLib
{
    /// <summary>
    /// Pure dispinterface of the core player notifications that _WMPCoreEvents_SinkHelper implements.
    /// </summary>
    [ComImport, Guid("D84CCA96-CCE2-11D2-9ECC-0000F8085981"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface _WMPCoreEvents
    {
        /// <summary>
        /// COM calls these through IDispatch.Invoke with a dispatch id, so the DispId is what binds
        /// a notification to its method. Method order and names may differ from the player's type
        /// library, but each id must match the player's.
        /// </summary>
        [DispId(5001)]
        void OpenStateChange(int NewState);
        /// <summary>
        /// States arrive as plain integers; nothing here maps them to names.
        /// </summary>
        [DispId(5101)]
        void PlayStateChange(int NewState);
        [DispId(5102)]
        void AudioLanguageChange(int LangID);
        /// <summary>
        /// This notification has no arguments, so the handler learns only that the status changed.
        /// </summary>
        [DispId(5002)]
        void StatusChange();
        /// <summary>
        /// BStr marshals each COM BSTR argument to a .NET string.
        /// </summary>
        [DispId(5301)]
        void ScriptCommand([MarshalAs(UnmanagedType.BStr)] string scType, [MarshalAs(UnmanagedType.BStr)] string Param);
        [DispId(5403)]
        void NewStream();
        [DispId(5401)]
        void Disconnect(int Result);
        /// <summary>
        /// VariantBool maps the two-byte COM VARIANT_BOOL, with true as -1 and false as 0, to a
        /// .NET bool.
        /// </summary>
        [DispId(5402)]
        void Buffering([MarshalAs(UnmanagedType.VariantBool)] bool Start);
        [DispId(5501)]
        void Error();
        [DispId(5601)]
        void Warning(int WarningType, int Param, [MarshalAs(UnmanagedType.BStr)] string Description);
        [DispId(5201)]
        void EndOfStream(int Result);
        [DispId(5202)]
        void PositionChange(double oldPosition, double newPosition);
        [DispId(5203)]
        void MarkerHit(int MarkerNum);
        [DispId(5204)]
        void DurationUnitChange(int NewDurationUnit);
        [DispId(5701)]
        void CdromMediaChange(int CdromNum);
        /// <summary>
        /// Arguments marked IDispatch arrive as late-bound objects. The enum argument is passed as
        /// its underlying integer value.
        /// </summary>
        [DispId(5801)]
        void PlaylistChange([MarshalAs(UnmanagedType.IDispatch)] object Playlist, WMPPlaylistChangeEventType change);
        [DispId(5804)]
        void CurrentPlaylistChange(WMPPlaylistChangeEventType change);
        [DispId(5805)]
        void CurrentPlaylistItemAvailable([MarshalAs(UnmanagedType.BStr)] string bstrItemName);
        /// <summary>
        /// The changed item arrives as an IDispatch object, so a handler reads it late-bound or
        /// casts it to a typed interface.
        /// </summary>
        [DispId(5802)]
        void MediaChange([MarshalAs(UnmanagedType.IDispatch)] object Item);
        [DispId(5803)]
        void CurrentMediaItemAvailable([MarshalAs(UnmanagedType.BStr)] string bstrItemName);
        [DispId(5806)]
        void CurrentItemChange([MarshalAs(UnmanagedType.IDispatch)] object pdispMedia);
        [DispId(5807)]
        void MediaCollectionChange();
        [DispId(5808)]
        void MediaCollectionAttributeStringAdded([MarshalAs(UnmanagedType.BStr)] string bstrAttribName, [MarshalAs(UnmanagedType.BStr)] string bstrAttribVal);
        [DispId(5809)]
        void MediaCollectionAttributeStringRemoved([MarshalAs(UnmanagedType.BStr)] string bstrAttribName, [MarshalAs(UnmanagedType.BStr)] string bstrAttribVal);
        /// <summary>
        /// The changed attribute comes as three strings: its name, the old value, then the new
        /// value.
        /// </summary>
        [DispId(5820)]
        void MediaCollectionAttributeStringChanged([MarshalAs(UnmanagedType.BStr)] string bstrAttribName, [MarshalAs(UnmanagedType.BStr)] string bstrOldAttribVal, [MarshalAs(UnmanagedType.BStr)] string bstrNewAttribVal);
        [DispId(5810)]
        void PlaylistCollectionChange();
        [DispId(5811)]
        void PlaylistCollectionPlaylistAdded([MarshalAs(UnmanagedType.BStr)] string bstrPlaylistName);
        [DispId(5812)]
        void PlaylistCollectionPlaylistRemoved([MarshalAs(UnmanagedType.BStr)] string bstrPlaylistName);
        [DispId(5818)]
        void PlaylistCollectionPlaylistSetAsDeleted([MarshalAs(UnmanagedType.BStr)] string bstrPlaylistName, [MarshalAs(UnmanagedType.VariantBool)] bool varfIsDeleted);
        [DispId(5819)]
        void ModeChange([MarshalAs(UnmanagedType.BStr)] string ModeName, [MarshalAs(UnmanagedType.VariantBool)] bool NewValue);
        [DispId(5821)]
        void MediaError([MarshalAs(UnmanagedType.IDispatch)] object pMediaObject);
        [DispId(5823)]
        void OpenPlaylistSwitch([MarshalAs(UnmanagedType.IDispatch)] object pItem);
        [DispId(5822)]
        void DomainChange([MarshalAs(UnmanagedType.BStr)] string strDomain);
        /// <summary>
        /// Carries the collection as an IDispatch object, along with the kind of change and the
        /// index it concerns.
        /// </summary>
        [DispId(5824)]
        void StringCollectionChange([MarshalAs(UnmanagedType.IDispatch)] object pdispStringCollection, WMPStringCollectionChangeEventType change, int lCollectionIndex);
        [DispId(5825)]
        void MediaCollectionMediaAdded([MarshalAs(UnmanagedType.IDispatch)] object pdispMedia);
        [DispId(5826)]
        void MediaCollectionMediaRemoved([MarshalAs(UnmanagedType.IDispatch)] object pdispMedia);
    }

    /// <summary>
    /// Pure dispinterface of the control's notifications that _WMPOCXEvents_SinkHelper implements.
    /// </summary>
    [ComImport, Guid("6BF52A51-394A-11D3-B153-00C04F79FAA6"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface _WMPOCXEvents
    {
        /// <summary>
        /// Every DispId of _WMPCoreEvents appears again here on the method of the same name. The
        /// ids from 6501 up appear only in this interface.
        /// </summary>
        [DispId(5001)]
        void OpenStateChange(int NewState);
        [DispId(5101)]
        void PlayStateChange(int NewState);
        [DispId(5102)]
        void AudioLanguageChange(int LangID);
        [DispId(5002)]
        void StatusChange();
        [DispId(5301)]
        void ScriptCommand([MarshalAs(UnmanagedType.BStr)] string scType, [MarshalAs(UnmanagedType.BStr)] string Param);
        [DispId(5403)]
        void NewStream();
        [DispId(5401)]
        void Disconnect(int Result);
        [DispId(5402)]
        void Buffering([MarshalAs(UnmanagedType.VariantBool)] bool Start);
        [DispId(5501)]
        void Error();
        [DispId(5601)]
        void Warning(int WarningType, int Param, [MarshalAs(UnmanagedType.BStr)] string Description);
        [DispId(5201)]
        void EndOfStream(int Result);
        [DispId(5202)]
        void PositionChange(double oldPosition, double newPosition);
        [DispId(5203)]
        void MarkerHit(int MarkerNum);
        [DispId(5204)]
        void DurationUnitChange(int NewDurationUnit);
        [DispId(5701)]
        void CdromMediaChange(int CdromNum);
        [DispId(5801)]
        void PlaylistChange([MarshalAs(UnmanagedType.IDispatch)] object Playlist, WMPPlaylistChangeEventType change);
        [DispId(5804)]
        void CurrentPlaylistChange(WMPPlaylistChangeEventType change);
        [DispId(5805)]
        void CurrentPlaylistItemAvailable([MarshalAs(UnmanagedType.BStr)] string bstrItemName);
        [DispId(5802)]
        void MediaChange([MarshalAs(UnmanagedType.IDispatch)] object Item);
        [DispId(5803)]
        void CurrentMediaItemAvailable([MarshalAs(UnmanagedType.BStr)] string bstrItemName);
        [DispId(5806)]
        void CurrentItemChange([MarshalAs(UnmanagedType.IDispatch)] object pdispMedia);
        [DispId(5807)]
        void MediaCollectionChange();
        [DispId(5808)]
        void MediaCollectionAttributeStringAdded([MarshalAs(UnmanagedType.BStr)] string bstrAttribName, [MarshalAs(UnmanagedType.BStr)] string bstrAttribVal);
        [DispId(5809)]
        void MediaCollectionAttributeStringRemoved([MarshalAs(UnmanagedType.BStr)] string bstrAttribName, [MarshalAs(UnmanagedType.BStr)] string bstrAttribVal);
        [DispId(5820)]
        void MediaCollectionAttributeStringChanged([MarshalAs(UnmanagedType.BStr)] string bstrAttribName, [MarshalAs(UnmanagedType.BStr)] string bstrOldAttribVal, [MarshalAs(UnmanagedType.BStr)] string bstrNewAttribVal);
        [DispId(5810)]
        void PlaylistCollectionChange();
        [DispId(5811)]
        void PlaylistCollectionPlaylistAdded([MarshalAs(UnmanagedType.BStr)] string bstrPlaylistName);
        [DispId(5812)]
        void PlaylistCollectionPlaylistRemoved([MarshalAs(UnmanagedType.BStr)] string bstrPlaylistName);
        [DispId(5818)]
        void PlaylistCollectionPlaylistSetAsDeleted([MarshalAs(UnmanagedType.BStr)] string bstrPlaylistName, [MarshalAs(UnmanagedType.VariantBool)] bool varfIsDeleted);
        [DispId(5819)]
        void ModeChange([MarshalAs(UnmanagedType.BStr)] string ModeName, [MarshalAs(UnmanagedType.VariantBool)] bool NewValue);
        [DispId(5821)]
        void MediaError([MarshalAs(UnmanagedType.IDispatch)] object pMediaObject);
        [DispId(5823)]
        void OpenPlaylistSwitch([MarshalAs(UnmanagedType.IDispatch)] object pItem);
        [DispId(5822)]
        void DomainChange([MarshalAs(UnmanagedType.BStr)] string strDomain);
        [DispId(6501)]
        void SwitchedToPlayerApplication();
        [DispId(6502)]
        void SwitchedToControl();
        /// <summary>
        /// These four control notifications carry no arguments.
        /// </summary>
        [DispId(6503)]
        void PlayerDockedStateChange();
        [DispId(6504)]
        void PlayerReconnect();
        /// <summary>
        /// short and int match the 16-bit and 32-bit COM integer types of the button, shift state
        /// and coordinates.
        /// </summary>
        [DispId(6505)]
        void Click(short nButton, short nShiftState, int fX, int fY);
        [DispId(6506)]
        void DoubleClick(short nButton, short nShiftState, int fX, int fY);
        [DispId(6507)]
        void KeyDown(short nKeyCode, short nShiftState);
        /// <summary>
        /// KeyPress passes a single 16-bit character code. KeyDown and KeyUp pass a key code and
        /// the shift state instead.
        /// </summary>
        [DispId(6508)]
        void KeyPress(short nKeyAscii);
        [DispId(6509)]
        void KeyUp(short nKeyCode, short nShiftState);
        [DispId(6510)]
        void MouseDown(short nButton, short nShiftState, int fX, int fY);
        [DispId(6511)]
        void MouseMove(short nButton, short nShiftState, int fX, int fY);
        [DispId(6512)]
        void MouseUp(short nButton, short nShiftState, int fX, int fY);
        /// <summary>
        /// Device, rip, burn and library arguments are typed COM interfaces rather than plain
        /// IDispatch objects.
        /// </summary>
        [DispId(6513)]
        void DeviceConnect(IWMPSyncDevice pDevice);
        [DispId(6514)]
        void DeviceDisconnect(IWMPSyncDevice pDevice);
        [DispId(6515)]
        void DeviceStatusChange(IWMPSyncDevice pDevice, WMPDeviceStatus NewStatus);
        [DispId(6516)]
        void DeviceSyncStateChange(IWMPSyncDevice pDevice, WMPSyncState NewState);
        [DispId(6517)]
        void DeviceSyncError(IWMPSyncDevice pDevice, [MarshalAs(UnmanagedType.IDispatch)] object pMedia);
        /// <summary>
        /// HRESULT codes are taken as uint, so a failure code with the high bit set arrives as a
        /// large positive number rather than a negative one.
        /// </summary>
        [DispId(6518)]
        void CreatePartnershipComplete(IWMPSyncDevice pDevice, uint hrResult);
        /// <summary>
        /// Ids need not be in order: 6527 sits between 6518 and 6519. The two 64-bit space figures
        /// use long.
        /// </summary>
        [DispId(6527)]
        void DeviceEstimation(IWMPSyncDevice pDevice, uint hrResult, long qwEstimatedUsedSpace, long qwEstimatedSpace);
        [DispId(6519)]
        void CdromRipStateChange(IWMPCdromRip pCdromRip, WMPRipState wmprs);
        [DispId(6520)]
        void CdromRipMediaError(IWMPCdromRip pCdromRip, [MarshalAs(UnmanagedType.IDispatch)] object pMedia);
        [DispId(6521)]
        void CdromBurnStateChange(IWMPCdromBurn pCdromBurn, WMPBurnState wmpbs);
        [DispId(6522)]
        void CdromBurnMediaError(IWMPCdromBurn pCdromBurn, [MarshalAs(UnmanagedType.IDispatch)] object pMedia);
        /// <summary>
        /// The burn failure arrives only as an unsigned HRESULT, with no media object.
        /// </summary>
        [DispId(6523)]
        void CdromBurnError(IWMPCdromBurn pCdromBurn, uint hrError);
        [DispId(6524)]
        void LibraryConnect(IWMPLibrary pLibrary);
        [DispId(6525)]
        void LibraryDisconnect(IWMPLibrary pLibrary);
        [DispId(6526)]
        void FolderScanStateChange(WMPFolderScanState wmpfss);
        [DispId(5824)]
        void StringCollectionChange([MarshalAs(UnmanagedType.IDispatch)] object pdispStringCollection, WMPStringCollectionChangeEventType change, int lCollectionIndex);
        [DispId(5825)]
        void MediaCollectionMediaAdded([MarshalAs(UnmanagedType.IDispatch)] object pdispMedia);
        /// <summary>
        /// The three collection notifications end the interface with the same ids they have in
        /// _WMPCoreEvents.
        /// </summary>
        [DispId(5826)]
        void MediaCollectionMediaRemoved([MarshalAs(UnmanagedType.IDispatch)] object pdispMedia);
    }

    /// <summary>
    /// ComVisible(false) keeps this interface hidden from COM. ComEventInterface names the source
    /// interface and the provider class. When code adds a handler to one of these events on the COM
    /// object, the runtime routes the add to that provider, which links it to the player's
    /// notification of the same name.
    /// </summary>
    [ComVisible(false), ComEventInterface(typeof(_WMPOCXEvents), typeof(_WMPOCXEvents_EventProvider))]
    public interface _WMPOCXEvents_Event
    {
        /// <summary>
        /// Each event is named after a _WMPOCXEvents method and uses a delegate type whose name
        /// combines both.
        /// </summary>
        event _WMPOCXEvents_OpenStateChangeEventHandler OpenStateChange;
        event _WMPOCXEvents_PlayStateChangeEventHandler PlayStateChange;
        event _WMPOCXEvents_AudioLanguageChangeEventHandler AudioLanguageChange;
        event _WMPOCXEvents_StatusChangeEventHandler StatusChange;
        event _WMPOCXEvents_ScriptCommandEventHandler ScriptCommand;
        event _WMPOCXEvents_NewStreamEventHandler NewStream;
        event _WMPOCXEvents_DisconnectEventHandler Disconnect;
        event _WMPOCXEvents_BufferingEventHandler Buffering;
        event _WMPOCXEvents_ErrorEventHandler Error;
        event _WMPOCXEvents_WarningEventHandler Warning;
        event _WMPOCXEvents_EndOfStreamEventHandler EndOfStream;
        event _WMPOCXEvents_PositionChangeEventHandler PositionChange;
        event _WMPOCXEvents_MarkerHitEventHandler MarkerHit;
        event _WMPOCXEvents_DurationUnitChangeEventHandler DurationUnitChange;
        event _WMPOCXEvents_CdromMediaChangeEventHandler CdromMediaChange;
        event _WMPOCXEvents_PlaylistChangeEventHandler PlaylistChange;
        event _WMPOCXEvents_CurrentPlaylistChangeEventHandler CurrentPlaylistChange;
        event _WMPOCXEvents_CurrentPlaylistItemAvailableEventHandler CurrentPlaylistItemAvailable;
        event _WMPOCXEvents_MediaChangeEventHandler MediaChange;
        event _WMPOCXEvents_CurrentMediaItemAvailableEventHandler CurrentMediaItemAvailable;
        event _WMPOCXEvents_CurrentItemChangeEventHandler CurrentItemChange;
        event _WMPOCXEvents_MediaCollectionChangeEventHandler MediaCollectionChange;
        event _WMPOCXEvents_MediaCollectionAttributeStringAddedEventHandler MediaCollectionAttributeStringAdded;
        event _WMPOCXEvents_MediaCollectionAttributeStringRemovedEventHandler MediaCollectionAttributeStringRemoved;
        event _WMPOCXEvents_MediaCollectionAttributeStringChangedEventHandler MediaCollectionAttributeStringChanged;
        event _WMPOCXEvents_PlaylistCollectionChangeEventHandler PlaylistCollectionChange;
        event _WMPOCXEvents_PlaylistCollectionPlaylistAddedEventHandler PlaylistCollectionPlaylistAdded;
        event _WMPOCXEvents_PlaylistCollectionPlaylistRemovedEventHandler PlaylistCollectionPlaylistRemoved;
        event _WMPOCXEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler PlaylistCollectionPlaylistSetAsDeleted;
        event _WMPOCXEvents_ModeChangeEventHandler ModeChange;
        event _WMPOCXEvents_MediaErrorEventHandler MediaError;
        event _WMPOCXEvents_OpenPlaylistSwitchEventHandler OpenPlaylistSwitch;
        event _WMPOCXEvents_DomainChangeEventHandler DomainChange;
        event _WMPOCXEvents_SwitchedToPlayerApplicationEventHandler SwitchedToPlayerApplication;
        event _WMPOCXEvents_SwitchedToControlEventHandler SwitchedToControl;
        event _WMPOCXEvents_PlayerDockedStateChangeEventHandler PlayerDockedStateChange;
        event _WMPOCXEvents_PlayerReconnectEventHandler PlayerReconnect;
        event _WMPOCXEvents_ClickEventHandler Click;
        event _WMPOCXEvents_DoubleClickEventHandler DoubleClick;
        event _WMPOCXEvents_KeyDownEventHandler KeyDown;
        event _WMPOCXEvents_KeyPressEventHandler KeyPress;
        event _WMPOCXEvents_KeyUpEventHandler KeyUp;
        event _WMPOCXEvents_MouseDownEventHandler MouseDown;
        event _WMPOCXEvents_MouseMoveEventHandler MouseMove;
        event _WMPOCXEvents_MouseUpEventHandler MouseUp;
        event _WMPOCXEvents_DeviceConnectEventHandler DeviceConnect;
        event _WMPOCXEvents_DeviceDisconnectEventHandler DeviceDisconnect;
        event _WMPOCXEvents_DeviceStatusChangeEventHandler DeviceStatusChange;
        event _WMPOCXEvents_DeviceSyncStateChangeEventHandler DeviceSyncStateChange;
        event _WMPOCXEvents_DeviceSyncErrorEventHandler DeviceSyncError;
        event _WMPOCXEvents_CreatePartnershipCompleteEventHandler CreatePartnershipComplete;
        event _WMPOCXEvents_DeviceEstimationEventHandler DeviceEstimation;
        event _WMPOCXEvents_CdromRipStateChangeEventHandler CdromRipStateChange;
        event _WMPOCXEvents_CdromRipMediaErrorEventHandler CdromRipMediaError;
        event _WMPOCXEvents_CdromBurnStateChangeEventHandler CdromBurnStateChange;
        event _WMPOCXEvents_CdromBurnMediaErrorEventHandler CdromBurnMediaError;
        event _WMPOCXEvents_CdromBurnErrorEventHandler CdromBurnError;
        event _WMPOCXEvents_LibraryConnectEventHandler LibraryConnect;
        event _WMPOCXEvents_LibraryDisconnectEventHandler LibraryDisconnect;
        event _WMPOCXEvents_FolderScanStateChangeEventHandler FolderScanStateChange;
        event _WMPOCXEvents_StringCollectionChangeEventHandler StringCollectionChange;
        event _WMPOCXEvents_MediaCollectionMediaAddedEventHandler MediaCollectionMediaAdded;
        event _WMPOCXEvents_MediaCollectionMediaRemovedEventHandler MediaCollectionMediaRemoved;
    }

    /// <summary>
    /// Handler delegates repeat the parameter lists of the matching dispinterface methods,
    /// marshalling attributes included. A notification's arguments can therefore be handed to the
    /// handler as they arrive.
    /// </summary>
    public delegate void _WMPOCXEvents_OpenStateChangeEventHandler(int NewState);

    public delegate void _WMPOCXEvents_PlayStateChangeEventHandler(int NewState);

    public delegate void _WMPOCXEvents_StatusChangeEventHandler();

    public delegate void _WMPOCXEvents_ScriptCommandEventHandler([MarshalAs(UnmanagedType.BStr)] string scType, [MarshalAs(UnmanagedType.BStr)] string Param);

    public delegate void _WMPOCXEvents_NewStreamEventHandler();

    public delegate void _WMPOCXEvents_DisconnectEventHandler(int Result);

    public delegate void _WMPOCXEvents_ErrorEventHandler();

    public delegate void _WMPOCXEvents_WarningEventHandler(int WarningType, int Param, [MarshalAs(UnmanagedType.BStr)] string Description);

    public delegate void _WMPOCXEvents_EndOfStreamEventHandler(int Result);

    public delegate void _WMPOCXEvents_PositionChangeEventHandler(double oldPosition, double newPosition);

    public delegate void _WMPOCXEvents_MarkerHitEventHandler(int MarkerNum);

    public delegate void _WMPOCXEvents_DurationUnitChangeEventHandler(int NewDurationUnit);

    public delegate void _WMPOCXEvents_PlaylistChangeEventHandler([MarshalAs(UnmanagedType.IDispatch)] object Playlist, WMPPlaylistChangeEventType change);

    public delegate void _WMPOCXEvents_CurrentPlaylistItemAvailableEventHandler([MarshalAs(UnmanagedType.BStr)] string bstrItemName);

    public delegate void _WMPOCXEvents_MediaChangeEventHandler([MarshalAs(UnmanagedType.IDispatch)] object Item);

    public delegate void _WMPOCXEvents_MediaCollectionChangeEventHandler();

    public delegate void _WMPOCXEvents_MediaCollectionAttributeStringAddedEventHandler([MarshalAs(UnmanagedType.BStr)] string bstrAttribName, [MarshalAs(UnmanagedType.BStr)] string bstrAttribVal);

    public delegate void _WMPOCXEvents_MediaCollectionAttributeStringRemovedEventHandler([MarshalAs(UnmanagedType.BStr)] string bstrAttribName, [MarshalAs(UnmanagedType.BStr)] string bstrAttribVal);

    public delegate void _WMPOCXEvents_MediaCollectionAttributeStringChangedEventHandler([MarshalAs(UnmanagedType.BStr)] string bstrAttribName, [MarshalAs(UnmanagedType.BStr)] string bstrOldAttribVal, [MarshalAs(UnmanagedType.BStr)] string bstrNewAttribVal);

    public delegate void _WMPOCXEvents_PlaylistCollectionChangeEventHandler();

    public delegate void _WMPOCXEvents_PlaylistCollectionPlaylistAddedEventHandler([MarshalAs(UnmanagedType.BStr)] string bstrPlaylistName);

    public delegate void _WMPOCXEvents_PlaylistCollectionPlaylistRemovedEventHandler([MarshalAs(UnmanagedType.BStr)] string bstrPlaylistName);

    public delegate void _WMPOCXEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler([MarshalAs(UnmanagedType.BStr)] string bstrPlaylistName, [MarshalAs(UnmanagedType.VariantBool)] bool varfIsDeleted);

    public delegate void _WMPOCXEvents_ModeChangeEventHandler([MarshalAs(UnmanagedType.BStr)] string ModeName, [MarshalAs(UnmanagedType.VariantBool)] bool NewValue);

    public delegate void _WMPOCXEvents_MediaErrorEventHandler([MarshalAs(UnmanagedType.IDispatch)] object pMediaObject);

    public delegate void _WMPOCXEvents_OpenPlaylistSwitchEventHandler([MarshalAs(UnmanagedType.IDispatch)] object pItem);

    public delegate void _WMPOCXEvents_DomainChangeEventHandler([MarshalAs(UnmanagedType.BStr)] string strDomain);

    public delegate void _WMPOCXEvents_SwitchedToPlayerApplicationEventHandler();

    public delegate void _WMPOCXEvents_SwitchedToControlEventHandler();

    public delegate void _WMPOCXEvents_PlayerDockedStateChangeEventHandler();

    public delegate void _WMPOCXEvents_PlayerReconnectEventHandler();

    /// <summary>
    /// The mouse delegates share one parameter list: button, shift state, then x and y.
    /// </summary>
    public delegate void _WMPOCXEvents_DoubleClickEventHandler(short nButton, short nShiftState, int fX, int fY);

    public delegate void _WMPOCXEvents_KeyDownEventHandler(short nKeyCode, short nShiftState);

    public delegate void _WMPOCXEvents_KeyPressEventHandler(short nKeyAscii);

    public delegate void _WMPOCXEvents_KeyUpEventHandler(short nKeyCode, short nShiftState);

    public delegate void _WMPOCXEvents_MouseDownEventHandler(short nButton, short nShiftState, int fX, int fY);

    public delegate void _WMPOCXEvents_MouseMoveEventHandler(short nButton, short nShiftState, int fX, int fY);

    public delegate void _WMPOCXEvents_MouseUpEventHandler(short nButton, short nShiftState, int fX, int fY);

    /// <summary>
    /// Device delegates take the typed IWMPSyncDevice interface, just as the dispinterface methods
    /// do.
    /// </summary>
    public delegate void _WMPOCXEvents_DeviceConnectEventHandler(IWMPSyncDevice pDevice);

    public delegate void _WMPOCXEvents_DeviceDisconnectEventHandler(IWMPSyncDevice pDevice);

    public delegate void _WMPOCXEvents_DeviceStatusChangeEventHandler(IWMPSyncDevice pDevice, WMPDeviceStatus NewStatus);

    public delegate void _WMPOCXEvents_DeviceSyncStateChangeEventHandler(IWMPSyncDevice pDevice, WMPSyncState NewState);

    public delegate void _WMPOCXEvents_DeviceSyncErrorEventHandler(IWMPSyncDevice pDevice, [MarshalAs(UnmanagedType.IDispatch)] object pMedia);

    /// <summary>
    /// Matches DeviceEstimation in _WMPOCXEvents: an unsigned HRESULT and two 64-bit space values.
    /// </summary>
    public delegate void _WMPOCXEvents_DeviceEstimationEventHandler(IWMPSyncDevice pDevice, uint hrResult, long qwEstimatedUsedSpace, long qwEstimatedSpace);

    public delegate void _WMPOCXEvents_LibraryConnectEventHandler(IWMPLibrary pLibrary);

    public delegate void _WMPOCXEvents_LibraryDisconnectEventHandler(IWMPLibrary pLibrary);

    public delegate void _WMPOCXEvents_FolderScanStateChangeEventHandler(WMPFolderScanState wmpfss);

    public delegate void _WMPOCXEvents_StringCollectionChangeEventHandler([MarshalAs(UnmanagedType.IDispatch)] object pdispStringCollection, WMPStringCollectionChangeEventType change, int lCollectionIndex);

    public delegate void _WMPOCXEvents_MediaCollectionMediaAddedEventHandler([MarshalAs(UnmanagedType.IDispatch)] object pdispMedia);

    public delegate void _WMPOCXEvents_MediaCollectionMediaRemovedEventHandler([MarshalAs(UnmanagedType.IDispatch)] object pdispMedia);

    /// <summary>
    /// Exposes the core notifications as .NET events through one connection to the player, in the
    /// same way as _WMPOCXEvents_EventProvider does for the control's notifications.
    /// </summary>
    internal class _WMPCoreEvents_EventProvider : IDisposable, _WMPCoreEvents_Event
    {
        /// <summary>
        /// The COM object passed at construction, viewed through the runtime's managed definition
        /// of the COM connection-point container interface. Dispose and the finalizer set it to
        /// null.
        /// </summary>
        private UCOMIConnectionPointContainer ConnectionPointContainer;
        /// <summary>
        /// Null while no connection is open; Connect uses it to tell whether a connection already
        /// exists.
        /// </summary>
        private UCOMIConnectionPoint ConnectionPoint;
        /// <summary>
        /// The sink advised to the player. It holds one delegate field per notification, plus the
        /// cookie. It is null before the first Connect and after Disconnect, and Unsubscribe checks
        /// for that.
        /// </summary>
        private _WMPCoreEvents_SinkHelper EventSinkHelper;
        /// <summary>
        /// The number of handler adds since the current connection opened. Connect resets it to 0,
        /// and a removal that brings it to 0 or below disconnects.
        /// </summary>
        private int ConnectionCount;

        /// <summary>
        /// The argument must be a connection-point container; the cast throws if it is not. Because
        /// the constructor is private, code outside this class cannot create a provider with new.
        /// </summary>
        private _WMPCoreEvents_EventProvider(object CPContainer)
        {
            ConnectionPointContainer = (UCOMIConnectionPointContainer)CPContainer;
        }

        /// <summary>
        /// Runs an add under the provider's lock. Connect comes first because the sink does not
        /// exist until then, then the attach action, then the count. An exception at any step is
        /// swallowed and the later steps are skipped, so a failed Connect leaves the handler
        /// unattached and the count unchanged.
        /// </summary>
        private void Subscribe(Action attach)
        {
            lock (this)
            {
                // On the first add, Connect advises a new sink, the handler joins its delegate
                // field, and the count goes from 0 to 1. A second add reuses the sink and raises
                // the count to 2.
                try { Connect(); attach(); ConnectionCount++; }
                catch { }
            }
        }

        /// <summary>
        /// Runs a removal under the lock and closes the connection when the last counted handler
        /// leaves. Exceptions are swallowed, as in Subscribe.
        /// </summary>
        private void Unsubscribe(Action detach)
        {
            // Checked before taking the lock. With no sink there is no handler to remove, so the
            // call does nothing and the count is not touched.
            if (EventSinkHelper == null)
            {
                return;
            }
            lock (this)
            {
                // An exception from the snapshot or the detach ends the removal and leaves the
                // count as it was.
                try
                {
                    // A removal that changed no handler leaves the count alone.
                    object[] before = EventSinkFields.Of(EventSinkHelper);
                    // Removing a delegate that is not on the field leaves the field exactly as it
                    // was.
                    detach();
                    // The snapshot covers every field of the sink, so a change to any delegate
                    // field marks a real removal. For example, after two adds the count is 2.
                    // Removing an unknown handler leaves it at 2, and removing each added handler
                    // drops it to 1 and then to 0, which calls Disconnect.
                    if (!before.SequenceEqual(EventSinkFields.Of(EventSinkHelper)) && --ConnectionCount <= 0) Disconnect();
                }
                catch { }
            }
        }

        /// <summary>
        /// Explicit implementation, so these events are reached only through the
        /// _WMPCoreEvents_Event interface type. Each accessor hands Subscribe or Unsubscribe a
        /// lambda that changes the sink's delegate field of the same name.
        /// </summary>
        event _WMPCoreEvents_OpenStateChangeEventHandler _WMPCoreEvents_Event.OpenStateChange
        {
            // The lambda reads EventSinkHelper when Subscribe runs it, after Connect. At the time
            // the lambda is created, the field may still be null.
            add { Subscribe(() => EventSinkHelper.OpenStateChangeDelegate += value); }
            // Before the first add this lambda never runs, because Unsubscribe returns while
            // EventSinkHelper is null.
            remove { Unsubscribe(() => EventSinkHelper.OpenStateChangeDelegate -= value); }
        }

        event _WMPCoreEvents_PlayStateChangeEventHandler _WMPCoreEvents_Event.PlayStateChange
        {
            add { Subscribe(() => EventSinkHelper.PlayStateChangeDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.PlayStateChangeDelegate -= value); }
        }

        event _WMPCoreEvents_AudioLanguageChangeEventHandler _WMPCoreEvents_Event.AudioLanguageChange
        {
            add { Subscribe(() => EventSinkHelper.AudioLanguageChangeDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.AudioLanguageChangeDelegate -= value); }
        }

        /// <summary>
        /// An event with no arguments is attached the same way; its delegate field simply has a
        /// parameterless type.
        /// </summary>
        event _WMPCoreEvents_StatusChangeEventHandler _WMPCoreEvents_Event.StatusChange
        {
            add { Subscribe(() => EventSinkHelper.StatusChangeDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.StatusChangeDelegate -= value); }
        }

        event _WMPCoreEvents_ScriptCommandEventHandler _WMPCoreEvents_Event.ScriptCommand
        {
            add { Subscribe(() => EventSinkHelper.ScriptCommandDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.ScriptCommandDelegate -= value); }
        }

        event _WMPCoreEvents_NewStreamEventHandler _WMPCoreEvents_Event.NewStream
        {
            add { Subscribe(() => EventSinkHelper.NewStreamDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.NewStreamDelegate -= value); }
        }

        /// <summary>
        /// This is the player's Disconnect notification. It has nothing to do with the private
        /// Disconnect method that closes the connection.
        /// </summary>
        event _WMPCoreEvents_DisconnectEventHandler _WMPCoreEvents_Event.Disconnect
        {
            add { Subscribe(() => EventSinkHelper.DisconnectDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.DisconnectDelegate -= value); }
        }

        event _WMPCoreEvents_BufferingEventHandler _WMPCoreEvents_Event.Buffering
        {
            add { Subscribe(() => EventSinkHelper.BufferingDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.BufferingDelegate -= value); }
        }

        event _WMPCoreEvents_ErrorEventHandler _WMPCoreEvents_Event.Error
        {
            add { Subscribe(() => EventSinkHelper.ErrorDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.ErrorDelegate -= value); }
        }

        event _WMPCoreEvents_WarningEventHandler _WMPCoreEvents_Event.Warning
        {
            add { Subscribe(() => EventSinkHelper.WarningDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.WarningDelegate -= value); }
        }

        event _WMPCoreEvents_EndOfStreamEventHandler _WMPCoreEvents_Event.EndOfStream
        {
            add { Subscribe(() => EventSinkHelper.EndOfStreamDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.EndOfStreamDelegate -= value); }
        }

        /// <summary>
        /// Removing a handler here that was added to a different event changes no field, so the
        /// count is left alone.
        /// </summary>
        event _WMPCoreEvents_PositionChangeEventHandler _WMPCoreEvents_Event.PositionChange
        {
            add { Subscribe(() => EventSinkHelper.PositionChangeDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.PositionChangeDelegate -= value); }
        }

        event _WMPCoreEvents_MarkerHitEventHandler _WMPCoreEvents_Event.MarkerHit
        {
            add { Subscribe(() => EventSinkHelper.MarkerHitDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.MarkerHitDelegate -= value); }
        }

        event _WMPCoreEvents_DurationUnitChangeEventHandler _WMPCoreEvents_Event.DurationUnitChange
        {
            add { Subscribe(() => EventSinkHelper.DurationUnitChangeDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.DurationUnitChangeDelegate -= value); }
        }

        event _WMPCoreEvents_CdromMediaChangeEventHandler _WMPCoreEvents_Event.CdromMediaChange
        {
            add { Subscribe(() => EventSinkHelper.CdromMediaChangeDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.CdromMediaChangeDelegate -= value); }
        }

        /// <summary>
        /// Adding the same handler twice stores it twice in the field and raises the count by two.
        /// Each removal then takes out one copy.
        /// </summary>
        event _WMPCoreEvents_PlaylistChangeEventHandler _WMPCoreEvents_Event.PlaylistChange
        {
            add { Subscribe(() => EventSinkHelper.PlaylistChangeDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.PlaylistChangeDelegate -= value); }
        }

        event _WMPCoreEvents_CurrentPlaylistChangeEventHandler _WMPCoreEvents_Event.CurrentPlaylistChange
        {
            add { Subscribe(() => EventSinkHelper.CurrentPlaylistChangeDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.CurrentPlaylistChangeDelegate -= value); }
        }

        event _WMPCoreEvents_CurrentPlaylistItemAvailableEventHandler _WMPCoreEvents_Event.CurrentPlaylistItemAvailable
        {
            add { Subscribe(() => EventSinkHelper.CurrentPlaylistItemAvailableDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.CurrentPlaylistItemAvailableDelegate -= value); }
        }

        /// <summary>
        /// A handler removed twice is counted only once. The second removal finds it gone, leaves
        /// the field unchanged and skips the decrement.
        /// </summary>
        event _WMPCoreEvents_MediaChangeEventHandler _WMPCoreEvents_Event.MediaChange
        {
            add { Subscribe(() => EventSinkHelper.MediaChangeDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.MediaChangeDelegate -= value); }
        }

        event _WMPCoreEvents_CurrentMediaItemAvailableEventHandler _WMPCoreEvents_Event.CurrentMediaItemAvailable
        {
            add { Subscribe(() => EventSinkHelper.CurrentMediaItemAvailableDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.CurrentMediaItemAvailableDelegate -= value); }
        }

        event _WMPCoreEvents_CurrentItemChangeEventHandler _WMPCoreEvents_Event.CurrentItemChange
        {
            add { Subscribe(() => EventSinkHelper.CurrentItemChangeDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.CurrentItemChangeDelegate -= value); }
        }

        event _WMPCoreEvents_MediaCollectionChangeEventHandler _WMPCoreEvents_Event.MediaCollectionChange
        {
            add { Subscribe(() => EventSinkHelper.MediaCollectionChangeDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.MediaCollectionChangeDelegate -= value); }
        }

        event _WMPCoreEvents_MediaCollectionAttributeStringAddedEventHandler _WMPCoreEvents_Event.MediaCollectionAttributeStringAdded
        {
            add { Subscribe(() => EventSinkHelper.MediaCollectionAttributeStringAddedDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.MediaCollectionAttributeStringAddedDelegate -= value); }
        }

        event _WMPCoreEvents_MediaCollectionAttributeStringRemovedEventHandler _WMPCoreEvents_Event.MediaCollectionAttributeStringRemoved
        {
            add { Subscribe(() => EventSinkHelper.MediaCollectionAttributeStringRemovedDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.MediaCollectionAttributeStringRemovedDelegate -= value); }
        }

        event _WMPCoreEvents_MediaCollectionAttributeStringChangedEventHandler _WMPCoreEvents_Event.MediaCollectionAttributeStringChanged
        {
            add { Subscribe(() => EventSinkHelper.MediaCollectionAttributeStringChangedDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.MediaCollectionAttributeStringChangedDelegate -= value); }
        }

        event _WMPCoreEvents_PlaylistCollectionChangeEventHandler _WMPCoreEvents_Event.PlaylistCollectionChange
        {
            add { Subscribe(() => EventSinkHelper.PlaylistCollectionChangeDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.PlaylistCollectionChangeDelegate -= value); }
        }

        event _WMPCoreEvents_PlaylistCollectionPlaylistAddedEventHandler _WMPCoreEvents_Event.PlaylistCollectionPlaylistAdded
        {
            add { Subscribe(() => EventSinkHelper.PlaylistCollectionPlaylistAddedDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.PlaylistCollectionPlaylistAddedDelegate -= value); }
        }

        event _WMPCoreEvents_PlaylistCollectionPlaylistRemovedEventHandler _WMPCoreEvents_Event.PlaylistCollectionPlaylistRemoved
        {
            add { Subscribe(() => EventSinkHelper.PlaylistCollectionPlaylistRemovedDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.PlaylistCollectionPlaylistRemovedDelegate -= value); }
        }

        event _WMPCoreEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler _WMPCoreEvents_Event.PlaylistCollectionPlaylistSetAsDeleted
        {
            add { Subscribe(() => EventSinkHelper.PlaylistCollectionPlaylistSetAsDeletedDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.PlaylistCollectionPlaylistSetAsDeletedDelegate -= value); }
        }

        /// <summary>
        /// Adding a handler to another notification uses the same sink and connection; only the
        /// count rises.
        /// </summary>
        event _WMPCoreEvents_ModeChangeEventHandler _WMPCoreEvents_Event.ModeChange
        {
            add { Subscribe(() => EventSinkHelper.ModeChangeDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.ModeChangeDelegate -= value); }
        }

        event _WMPCoreEvents_MediaErrorEventHandler _WMPCoreEvents_Event.MediaError
        {
            add { Subscribe(() => EventSinkHelper.MediaErrorDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.MediaErrorDelegate -= value); }
        }

        event _WMPCoreEvents_OpenPlaylistSwitchEventHandler _WMPCoreEvents_Event.OpenPlaylistSwitch
        {
            add { Subscribe(() => EventSinkHelper.OpenPlaylistSwitchDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.OpenPlaylistSwitchDelegate -= value); }
        }

        event _WMPCoreEvents_DomainChangeEventHandler _WMPCoreEvents_Event.DomainChange
        {
            add { Subscribe(() => EventSinkHelper.DomainChangeDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.DomainChangeDelegate -= value); }
        }

        event _WMPCoreEvents_StringCollectionChangeEventHandler _WMPCoreEvents_Event.StringCollectionChange
        {
            add { Subscribe(() => EventSinkHelper.StringCollectionChangeDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.StringCollectionChangeDelegate -= value); }
        }

        event _WMPCoreEvents_MediaCollectionMediaAddedEventHandler _WMPCoreEvents_Event.MediaCollectionMediaAdded
        {
            add { Subscribe(() => EventSinkHelper.MediaCollectionMediaAddedDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.MediaCollectionMediaAddedDelegate -= value); }
        }

        event _WMPCoreEvents_MediaCollectionMediaRemovedEventHandler _WMPCoreEvents_Event.MediaCollectionMediaRemoved
        {
            // The accessor pairs in this class differ only in the delegate field they touch. A new
            // notification needs a matching field on the sink helper.
            add { Subscribe(() => EventSinkHelper.MediaCollectionMediaRemovedDelegate += value); }
            remove { Unsubscribe(() => EventSinkHelper.MediaCollectionMediaRemovedDelegate -= value); }
        }

        /// <summary>
        /// Closes the connection whatever the count, then drops the container. A later add then
        /// fails inside Subscribe's catch and attaches nothing.
        /// </summary>
        public void Dispose()
        {
            Disconnect();
            // The provider no longer holds the COM object and cannot reconnect after this.
            ConnectionPointContainer = null;
            // The connection is already closed, so the finalizer is not needed to run Disconnect
            // again.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs on the finalizer thread only when Dispose was not called, and closes the connection
        /// the same way.
        /// </summary>
        ~_WMPCoreEvents_EventProvider()
        {
            Disconnect();
            ConnectionPointContainer = null;
        }

        /// <summary>
        /// Opens the connection once; later calls return at once while ConnectionPoint is set. It
        /// is called only from Subscribe, inside that method's lock.
        /// </summary>
        private void Connect()
        {
            if (ConnectionPoint != null)
            {
                return;
            }
            // A new connection starts counting from zero, so counts from an earlier connection
            // never carry over.
            ConnectionCount = 0;
            // Same Guid as on _WMPCoreEvents, so the connection point requested is the core
            // notification interface.
            Guid eventInterfaceId = new Guid("D84CCA96-CCE2-11D2-9ECC-0000F8085981");
            // If the container lacks this connection point, the call throws and Subscribe's catch
            // ends the add.
            ConnectionPointContainer.FindConnectionPoint(ref eventInterfaceId, out ConnectionPoint);
            // Each connection gets a fresh sink. After the count drops to zero and a new add
            // arrives, only that new handler is on the new sink.
            EventSinkHelper = new _WMPCoreEvents_SinkHelper();
            // Advise registers the sink with the player and writes the connection cookie into the
            // sink's Cookie field. Disconnect later passes that cookie to Unadvise.
            ConnectionPoint.Advise(EventSinkHelper, out EventSinkHelper.Cookie);
        }

        /// <summary>
        /// Closes the connection and clears its fields.
        /// </summary>
        private void Disconnect()
        {
            // Unsubscribe calls this while already holding the same lock. A Monitor lock can be
            // taken again by the thread that owns it, so this call does not block.
            lock (this)
            {
                try
                {
                    // With no sink there is nothing to unadvise. Disconnect before any add, or a
                    // second Disconnect, only clears the fields.
                    if (EventSinkHelper != null)
                    {
                        // Unadvise with the saved cookie stops the player from calling the sink.
                        ConnectionPoint.Unadvise(EventSinkHelper.Cookie);
                    }
                    // Clearing both fields makes the next add open a fresh connection, and makes
                    // removals return early until then.
                    ConnectionPoint = null;
                    EventSinkHelper = null;
                }
                catch
                {
                }
            }
        }
    }
}
