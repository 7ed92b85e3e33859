/*
 * Declares the managed delegate types that describe each callback on the player's `_WMPCoreEvents`
 * and `_WMPOCXEvents` COM source interfaces. It also declares `_WMPCoreEvents_Event`, which
 * exposes the core callbacks as ordinary .NET events. Its `ComEventInterface` attribute names
 * `_WMPCoreEvents_EventProvider` as the type the runtime uses to implement those events, so adding
 * or removing a handler goes through that provider rather than through the interface itself. The
 * `MarshalAs` attributes on parameters tell the interop marshaler how to convert each COM argument
 * before a handler sees it. Changing any signature here changes how incoming COM calls are
 * converted.
 */
namespace Interop.WMPLib {
    
    
    public delegate void _WMPCoreEvents_AudioLanguageChangeEventHandler(int LangID);
    
    /// <summary>
    /// `VariantBool` makes the marshaler read a 16-bit COM `VARIANT_BOOL`, turning 0 into false and
    /// `VARIANT_TRUE` (-1) into true. Without the attribute, `bool` would be marshaled with a
    /// different size and representation.
    /// </summary>
    public delegate void _WMPCoreEvents_BufferingEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)] bool Start);
    
    public delegate void _WMPCoreEvents_CdromMediaChangeEventHandler(int CdromNum);
    
    /// <summary>
    /// `IDispatch` delivers the media argument as a plain `object` wrapping the COM pointer. A
    /// handler must cast it to a specific interface before calling members on it.
    /// </summary>
    public delegate void _WMPCoreEvents_CurrentItemChangeEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pdispMedia);
    
    /// <summary>
    /// `BStr` copies the length-prefixed COM string into a managed `string`, so the handler gets
    /// its own copy rather than the caller's buffer.
    /// </summary>
    public delegate void _WMPCoreEvents_CurrentMediaItemAvailableEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrItemName);
    
    /// <summary>
    /// The enum parameter has no `MarshalAs` and travels as its underlying integer. A value with no
    /// matching named member still arrives, just as an unnamed enum value.
    /// </summary>
    public delegate void _WMPCoreEvents_CurrentPlaylistChangeEventHandler(WMPPlaylistChangeEventType change);
    
    public delegate void _WMPCoreEvents_CurrentPlaylistItemAvailableEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrItemName);
    
    /// <summary>
    /// The result is passed through as a raw `int`; nothing here interprets it.
    /// </summary>
    public delegate void _WMPCoreEvents_DisconnectEventHandler(int Result);
    
    public delegate void _WMPCoreEvents_DomainChangeEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string strDomain);
    
    public delegate void _WMPCoreEvents_DurationUnitChangeEventHandler(int NewDurationUnit);
    
    public delegate void _WMPCoreEvents_EndOfStreamEventHandler(int Result);
    
    /// <summary>
    /// Carries no arguments, so the event itself gives a handler nothing beyond the fact that it
    /// fired.
    /// </summary>
    public delegate void _WMPCoreEvents_ErrorEventHandler();
    
    /// <summary>
    /// `ComVisible(false)` keeps this managed-only interface out of anything exported to COM; only
    /// the source interface it maps is COM-facing.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    [System.Runtime.InteropServices.ComEventInterfaceAttribute(typeof(_WMPCoreEvents), typeof(_WMPCoreEvents_EventProvider))]
    public interface _WMPCoreEvents_Event {
        /// <summary>
        /// Several event types used here, such as this one, are declared further down the file. C#
        /// resolves types regardless of declaration order, so the delegates can be kept
        /// alphabetical while the events follow their own order.
        /// </summary>
        event _WMPCoreEvents_OpenStateChangeEventHandler OpenStateChange;
        event _WMPCoreEvents_PlayStateChangeEventHandler PlayStateChange;
        event _WMPCoreEvents_AudioLanguageChangeEventHandler AudioLanguageChange;
        event _WMPCoreEvents_StatusChangeEventHandler StatusChange;
        event _WMPCoreEvents_ScriptCommandEventHandler ScriptCommand;
        event _WMPCoreEvents_NewStreamEventHandler NewStream;
        event _WMPCoreEvents_DisconnectEventHandler Disconnect;
        event _WMPCoreEvents_BufferingEventHandler Buffering;
        /// <summary>
        /// Uses the argument-less error delegate, unlike `MediaError` below, which passes the
        /// affected media object.
        /// </summary>
        event _WMPCoreEvents_ErrorEventHandler Error;
        event _WMPCoreEvents_WarningEventHandler Warning;
        event _WMPCoreEvents_EndOfStreamEventHandler EndOfStream;
        event _WMPCoreEvents_PositionChangeEventHandler PositionChange;
        event _WMPCoreEvents_MarkerHitEventHandler MarkerHit;
        event _WMPCoreEvents_DurationUnitChangeEventHandler DurationUnitChange;
        event _WMPCoreEvents_CdromMediaChangeEventHandler CdromMediaChange;
        /// <summary>
        /// Its handler receives both an `IDispatch` playlist object and a change kind, while
        /// `CurrentPlaylistChange` receives only the change kind.
        /// </summary>
        event _WMPCoreEvents_PlaylistChangeEventHandler PlaylistChange;
        event _WMPCoreEvents_CurrentPlaylistChangeEventHandler CurrentPlaylistChange;
        event _WMPCoreEvents_CurrentPlaylistItemAvailableEventHandler CurrentPlaylistItemAvailable;
        event _WMPCoreEvents_MediaChangeEventHandler MediaChange;
        event _WMPCoreEvents_CurrentMediaItemAvailableEventHandler CurrentMediaItemAvailable;
        event _WMPCoreEvents_CurrentItemChangeEventHandler CurrentItemChange;
        event _WMPCoreEvents_MediaCollectionChangeEventHandler MediaCollectionChange;
        event _WMPCoreEvents_MediaCollectionAttributeStringAddedEventHandler MediaCollectionAttributeStringAdded;
        event _WMPCoreEvents_MediaCollectionAttributeStringRemovedEventHandler MediaCollectionAttributeStringRemoved;
        event _WMPCoreEvents_MediaCollectionAttributeStringChangedEventHandler MediaCollectionAttributeStringChanged;
        event _WMPCoreEvents_PlaylistCollectionChangeEventHandler PlaylistCollectionChange;
        event _WMPCoreEvents_PlaylistCollectionPlaylistAddedEventHandler PlaylistCollectionPlaylistAdded;
        event _WMPCoreEvents_PlaylistCollectionPlaylistRemovedEventHandler PlaylistCollectionPlaylistRemoved;
        event _WMPCoreEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler PlaylistCollectionPlaylistSetAsDeleted;
        event _WMPCoreEvents_ModeChangeEventHandler ModeChange;
        event _WMPCoreEvents_MediaErrorEventHandler MediaError;
        event _WMPCoreEvents_OpenPlaylistSwitchEventHandler OpenPlaylistSwitch;
        event _WMPCoreEvents_DomainChangeEventHandler DomainChange;
        event _WMPCoreEvents_StringCollectionChangeEventHandler StringCollectionChange;
        event _WMPCoreEvents_MediaCollectionMediaAddedEventHandler MediaCollectionMediaAdded;
        event _WMPCoreEvents_MediaCollectionMediaRemovedEventHandler MediaCollectionMediaRemoved;
    }
    
    public delegate void _WMPCoreEvents_MarkerHitEventHandler(int MarkerNum);
    
    public delegate void _WMPCoreEvents_MediaChangeEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Item);
    
    public delegate void _WMPCoreEvents_MediaCollectionAttributeStringAddedEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrAttribName, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrAttribVal);
    
    /// <summary>
    /// The parameters arrive in a fixed order: attribute name, then old value, then new value. All
    /// three are converted from `BSTR`s, so a handler swapping the last two would silently mix up
    /// old and new.
    /// </summary>
    public delegate void _WMPCoreEvents_MediaCollectionAttributeStringChangedEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrAttribName, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrOldAttribVal, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrNewAttribVal);
    
    public delegate void _WMPCoreEvents_MediaCollectionAttributeStringRemovedEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrAttribName, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrAttribVal);
    
    public delegate void _WMPCoreEvents_MediaCollectionChangeEventHandler();
    
    public delegate void _WMPCoreEvents_MediaCollectionMediaAddedEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pdispMedia);
    
    public delegate void _WMPCoreEvents_MediaCollectionMediaRemovedEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pdispMedia);
    
    public delegate void _WMPCoreEvents_MediaErrorEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pMediaObject);
    
    /// <summary>
    /// Pairs a `BSTR` mode name with a `VARIANT_BOOL` flag. Each parameter needs its own attribute,
    /// because `MarshalAs` applies to one parameter only.
    /// </summary>
    public delegate void _WMPCoreEvents_ModeChangeEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string ModeName, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)] bool NewValue);
    
    public delegate void _WMPCoreEvents_NewStreamEventHandler();
    
    public delegate void _WMPCoreEvents_OpenPlaylistSwitchEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pItem);
    
    public delegate void _WMPCoreEvents_OpenStateChangeEventHandler(int NewState);
    
    public delegate void _WMPCoreEvents_PlayStateChangeEventHandler(int NewState);
    
    /// <summary>
    /// The change kind is a plain enum parameter beside the `IDispatch` playlist, so only the first
    /// argument needs a marshaling hint.
    /// </summary>
    public delegate void _WMPCoreEvents_PlaylistChangeEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Playlist, WMPPlaylistChangeEventType change);
    
    public delegate void _WMPCoreEvents_PlaylistCollectionChangeEventHandler();
    
    public delegate void _WMPCoreEvents_PlaylistCollectionPlaylistAddedEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrPlaylistName);
    
    public delegate void _WMPCoreEvents_PlaylistCollectionPlaylistRemovedEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrPlaylistName);
    
    /// <summary>
    /// The deleted flag uses `VariantBool` like the other COM booleans here, so false is 0 and true
    /// is -1 on the COM side.
    /// </summary>
    public delegate void _WMPCoreEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrPlaylistName, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)] bool varfIsDeleted);
    
    /// <summary>
    /// Both positions are plain doubles passed by value, with the old value first and the new value
    /// second; no marshaling attribute is needed for them.
    /// </summary>
    public delegate void _WMPCoreEvents_PositionChangeEventHandler(double oldPosition, double newPosition);
    
    public delegate void _WMPCoreEvents_ScriptCommandEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string scType, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Param);
    
    public delegate void _WMPCoreEvents_StatusChangeEventHandler();
    
    /// <summary>
    /// Three arguments arrive in order: the `IDispatch` string collection, an enum change kind, and
    /// an `int` index.
    /// </summary>
    public delegate void _WMPCoreEvents_StringCollectionChangeEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pdispStringCollection, WMPStringCollectionChangeEventType change, int lCollectionIndex);
    
    /// <summary>
    /// Two plain integers precede a `BSTR` description. Only the string needs a marshaling
    /// attribute.
    /// </summary>
    public delegate void _WMPCoreEvents_WarningEventHandler(int WarningType, int Param, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Description);
    
    /// <summary>
    /// The OCX set repeats many of the core signatures as separate delegate types. One handler
    /// method can subscribe to both sets, but a delegate instance of one type cannot be assigned to
    /// an event of the other without wrapping it.
    /// </summary>
    public delegate void _WMPOCXEvents_AudioLanguageChangeEventHandler(int LangID);
    
    public delegate void _WMPOCXEvents_BufferingEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)] bool Start);
    
    /// <summary>
    /// The burn object is typed as `IWMPCdromBurn` and marshaled as that interface, not as
    /// `IDispatch`. The second value is a `uint`, so a code with the high bit set arrives as a
    /// large positive number rather than a negative one.
    /// </summary>
    public delegate void _WMPOCXEvents_CdromBurnErrorEventHandler(IWMPCdromBurn pCdromBurn, uint hrError);
    
    public delegate void _WMPOCXEvents_CdromBurnMediaErrorEventHandler(IWMPCdromBurn pCdromBurn, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pMedia);
    
    /// <summary>
    /// Pairs the typed burn interface with an enum state that is passed by its integer value.
    /// </summary>
    public delegate void _WMPOCXEvents_CdromBurnStateChangeEventHandler(IWMPCdromBurn pCdromBurn, WMPBurnState wmpbs);
    
    public delegate void _WMPOCXEvents_CdromMediaChangeEventHandler(int CdromNum);
    
    public delegate void _WMPOCXEvents_CdromRipMediaErrorEventHandler(IWMPCdromRip pCdromRip, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pMedia);
    
    /// <summary>
    /// Mirrors the burn state delegate for ripping, with `IWMPCdromRip` and a `WMPRipState` value.
    /// </summary>
    public delegate void _WMPOCXEvents_CdromRipStateChangeEventHandler(IWMPCdromRip pCdromRip, WMPRipState wmprs);
    
    /// <summary>
    /// The button and shift state are 16-bit `short`s and the coordinates are 32-bit `int`s. These
    /// widths must match the COM method exactly, or later arguments would be read from the wrong
    /// offsets.
    /// </summary>
    public delegate void _WMPOCXEvents_ClickEventHandler(short nButton, short nShiftState, int fX, int fY);
    
    /// <summary>
    /// Delivers the device as a typed `IWMPSyncDevice` together with an unsigned 32-bit result
    /// value.
    /// </summary>
    public delegate void _WMPOCXEvents_CreatePartnershipCompleteEventHandler(IWMPSyncDevice pDevice, uint hrResult);
    
    public delegate void _WMPOCXEvents_CurrentItemChangeEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pdispMedia);
    
    public delegate void _WMPOCXEvents_CurrentMediaItemAvailableEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrItemName);
    
    /// <summary>
    /// Same shape as the core `CurrentPlaylistChange` delegate, but declared as a separate type for
    /// the OCX event set.
    /// </summary>
    public delegate void _WMPOCXEvents_CurrentPlaylistChangeEventHandler(WMPPlaylistChangeEventType change);
}
