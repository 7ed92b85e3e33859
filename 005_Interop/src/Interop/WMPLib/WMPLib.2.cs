/*
 * Declares three COM dispatch interfaces so managed code can talk to WMPLib objects through late
 * binding. The runtime turns each member call into an IDispatch::Invoke that carries the member's
 * DispId. Results come back through the marshaling shown: a BSTR becomes a string and a
 * VARIANT_BOOL becomes a bool. When a COM object's wrapper is cast to one of these interfaces, the
 * object is queried for the interface's Guid, and the cast works only if the object answers for
 * that IID. No state is held here; every value lives in the COM object behind the wrapper.
 */
using System;
using System.Runtime.InteropServices;
namespace Interop.WMPLib
{
    /// <summary>
    /// Because the interface is IDispatch-based, calls are bound by DispId rather than by vtable
    /// slot. Members may therefore be listed in any order, but each DispId must match what the COM
    /// object implements, or Invoke fails and a COMException is thrown.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(4160), Guid("946B023E-044C-4473-8018-74954F09DC7E")]
    public interface IWMPHoverPreviewDispatch
    {
        /// <summary>
        /// dismiss takes and returns nothing, so the only failure a caller can see is an exception
        /// raised from a failing HRESULT on the COM side.
        /// </summary>
        [DispId(0xc54)]
        void dismiss();

        /// <summary>
        /// The BStr return attribute makes the marshaler copy the returned BSTR into a managed
        /// string. album, title and URL have getters only, so assigning them does not compile.
        /// </summary>
        [DispId(0xc4f)]
        string album { [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// autoClick and previewClick have setters only, so their current values cannot be read
        /// back through this interface; code that needs the value must keep its own copy.
        /// </summary>
        [DispId(0xc53)]
        bool autoClick { set; }

        /// <summary>
        /// The image setter takes object, so whatever is assigned is wrapped in a VARIANT; a value
        /// the COM side refuses comes back as a failing HRESULT and surfaces as an exception.
        /// </summary>
        [DispId(0xc50)]
        object image { set; }

        [DispId(0xc52)]
        bool previewClick { set; }

        [DispId(0xc4e)]
        string title { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0xc51)]
        string URL { [return: MarshalAs(UnmanagedType.BStr)] get; }
    }

    /// <summary>
    /// Each getter or setter on this interface is a separate Invoke round trip, so reading many
    /// properties in a loop costs one cross-boundary call per property.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("B2C2D18E-97AF-4B6A-A56B-2FFFF470FB81"), TypeLibType(4160)]
    public interface IWMPLayoutSettingsDispatch
    {
        /// <summary>
        /// The name goes out as a BSTR and the result comes back as a new BSTR converted to string;
        /// which names give a result is up to the COM object, not this declaration.
        /// </summary>
        [DispId(0xafa)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string getNamedString([MarshalAs(UnmanagedType.BStr)] string bstrName);

        /// <summary>
        /// The duration is passed as a 32-bit int, so the largest value is int.MaxValue, 2147483647
        /// seconds, which is about 68 years; larger durations cannot be expressed.
        /// </summary>
        [DispId(0xaff)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string getDurationStringFromSeconds(int lDurationVal);

        /// <summary>
        /// The fifteen appColorAux getters are declared in text order (1, 10 to 15, then 2 to 9).
        /// Their DispIds run from 0xb35 through 0xb43 in numeric order, so binding stays correct
        /// whatever order they are declared in.
        /// </summary>
        [DispId(0xb35)]
        string appColorAux1 { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0xb3e)]
        string appColorAux10 { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0xb3f)]
        string appColorAux11 { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0xb40)]
        string appColorAux12 { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0xb41)]
        string appColorAux13 { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0xb42)]
        string appColorAux14 { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0xb43)]
        string appColorAux15 { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0xb36)]
        string appColorAux2 { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0xb37)]
        string appColorAux3 { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0xb38)]
        string appColorAux4 { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0xb39)]
        string appColorAux5 { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0xb3a)]
        string appColorAux6 { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0xb3b)]
        string appColorAux7 { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0xb3c)]
        string appColorAux8 { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0xb3d)]
        string appColorAux9 { [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// VariantBool marshals the COM VARIANT_BOOL, where true is -1 and false is 0. The get and
        /// set of one property share a single DispId and are told apart by Invoke's property-get
        /// and property-put flags.
        /// </summary>
        [DispId(0xb26)]
        bool appColorBlackBackground { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }

        [DispId(0xb21)]
        string appColorDark { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0xb1f)]
        string appColorLight { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0xb25)]
        bool appColorLimited { [return: MarshalAs(UnmanagedType.VariantBool)] get; }

        [DispId(0xb20)]
        string appColorMedium { [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// For a get/set string property, the value written is marshaled to a BSTR for the put
        /// call, and reading it back uses the same DispId with the property-get flag.
        /// </summary>
        [DispId(0xb27)]
        string appColorVideoBorder { [return: MarshalAs(UnmanagedType.BStr)] get; set; }

        /// <summary>
        /// float members travel as 4-byte single-precision values, so a double assigned by calling
        /// code is narrowed and may lose digits beyond about seven significant figures.
        /// </summary>
        [DispId(0xb1b)]
        float backHueShift { get; set; }

        [DispId(0xb1c)]
        float backSaturation { get; set; }

        [DispId(0xb19)]
        float buttonHueShift { get; set; }

        [DispId(0xb1a)]
        float buttonSaturation { get; set; }

        /// <summary>
        /// Sizes are plain 32-bit ints with no range check on the managed side, so any value
        /// reaches the COM object unchanged, and a rejection can only come back as an exception.
        /// </summary>
        [DispId(0xb31)]
        int captionsHeight { get; set; }

        [DispId(0xafd)]
        string contrastMode { [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Preset numbers and view strings come in pairs: displayPreset/displayView,
        /// metadataPreset/metadataView and settingsPreset/settingsView. Each member of a pair has
        /// its own DispId and is written by its own call.
        /// </summary>
        [DispId(0xb0f)]
        int displayPreset { get; set; }

        [DispId(0xb00)]
        string displayView { [return: MarshalAs(UnmanagedType.BStr)] get; set; }

        [DispId(0xb16)]
        int dynamicRangeControl { get; set; }

        [DispId(0xaf1)]
        int effectPreset { get; set; }

        [DispId(0xaf0)]
        string effectType { [return: MarshalAs(UnmanagedType.BStr)] get; set; }

        [DispId(0xb48)]
        float exclusiveHueShift { get; set; }

        [DispId(0xb49)]
        float exclusiveSaturation { get; set; }

        [DispId(0xb18)]
        float fastRate { get; set; }

        [DispId(0xb0c)]
        bool fullScreenAvailable { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }

        [DispId(0xb0d)]
        bool fullScreenRequest { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }

        [DispId(0xb47)]
        bool isMultiMon { [return: MarshalAs(UnmanagedType.VariantBool)] get; }

        [DispId(0xb24)]
        string itemErrorColor { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0xb23)]
        string itemPlayingBackgroundColor { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0xb22)]
        string itemPlayingColor { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0xb0b)]
        int metadataHeight { get; set; }

        [DispId(0xb11)]
        int metadataPreset { get; set; }

        [DispId(0xb01)]
        string metadataView { [return: MarshalAs(UnmanagedType.BStr)] get; set; }

        [DispId(0xb0a)]
        int metadataWidth { get; set; }

        [DispId(0xb33)]
        bool pinFullScreenControls { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }

        [DispId(0xb09)]
        int playlistHeight { get; set; }

        [DispId(0xb08)]
        int playlistWidth { get; set; }

        [DispId(0xb0e)]
        bool quickHide { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }

        [DispId(0xb07)]
        int settingsHeight { get; set; }

        [DispId(0xb10)]
        int settingsPreset { get; set; }

        [DispId(0xaf2)]
        string settingsView { [return: MarshalAs(UnmanagedType.BStr)] get; set; }

        [DispId(0xb06)]
        int settingsWidth { get; set; }

        [DispId(0xaf7)]
        bool showCaptions { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }

        [DispId(0xaf9)]
        bool showEffects { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }

        [DispId(0xafb)]
        bool showFullScreenPlaylist { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }

        [DispId(0xb05)]
        bool showMetadata { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }

        [DispId(0xb04)]
        bool showPlaylist { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }

        [DispId(0xb03)]
        bool showResizeBars { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }

        [DispId(0xb02)]
        bool showSettings { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }

        [DispId(0xaf8)]
        bool showTitles { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }

        [DispId(0xb17)]
        float slowRate { get; set; }

        [DispId(0xb32)]
        bool snapToVideo { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }

        [DispId(0xb44)]
        string status { [return: MarshalAs(UnmanagedType.BStr)] get; set; }

        [DispId(0xb4a)]
        string themeBkgColorActive { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0xb4b)]
        string themeBkgColorInactive { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0xb4c)]
        bool themeBkgColorIsActive { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }

        [DispId(0xb2a)]
        string toolbarButtonFace { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0xb28)]
        string toolbarButtonHighlight { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0xb29)]
        string toolbarButtonShadow { [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// The userDisplay and userWMP members have getters only, so they can be read but not
        /// changed through this interface.
        /// </summary>
        [DispId(0xb14)]
        int userDisplayPreset { get; }

        [DispId(0xb12)]
        string userDisplayView { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0xb34)]
        bool userVideoStretchToFit { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }

        [DispId(0xb15)]
        int userWMPDisplayPreset { get; }

        [DispId(0xb13)]
        string userWMPDisplayView { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0xb2f)]
        int userWMPMetadataPreset { get; }

        [DispId(0xb2e)]
        string userWMPMetadataView { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0xb2c)]
        int userWMPSettingsPreset { get; }

        [DispId(0xb2b)]
        string userWMPSettingsView { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0xb30)]
        bool userWMPShowMetadata { [return: MarshalAs(UnmanagedType.VariantBool)] get; }

        [DispId(0xb2d)]
        bool userWMPShowSettings { [return: MarshalAs(UnmanagedType.VariantBool)] get; }

        [DispId(0xaf4)]
        bool videoShrinkToFit { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }

        [DispId(0xaf5)]
        bool videoStretchToFit { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }

        [DispId(0xaf3)]
        int videoZoom { get; set; }

        /// <summary>
        /// Any member added after this one needs a DispId the COM object actually implements,
        /// because dispatch binding only forwards the number and cannot supply a missing member.
        /// </summary>
        [DispId(0xb1d)]
        int vizRequest { get; set; }

    }

    /// <summary>
    /// Unlike the two interfaces above, every member here returns void. Arguments flow to whoever
    /// implements the interface, and only the out and ref parameters carry values back to the
    /// caller.
    /// </summary>
    [ComImport, Guid("6B550945-018F-11D3-B14A-00C04F79FAA6"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(4160)]
    public interface IWMPGraphEventHandler
    {
        /// <summary>
        /// lGraphState is passed by value, so any change the handler makes to it does not reach the
        /// caller.
        /// </summary>
        [DispId(0x1fd7)]
        void NotifyGraphStateChange(uint punkGraph, [In] int lGraphState);

        [DispId(0x1fed)]
        void AsyncNotifyGraphStateChange(uint punkGraph, [In] int lGraphState);

        [DispId(0x1fd9)]
        void NotifyRateChange(uint punkGraph, [In] double dRate);

        /// <summary>
        /// The queued URL arrives as a BSTR converted to a string, and the context arrives as a
        /// 32-bit unsigned value.
        /// </summary>
        [DispId(0x1fdd)]
        void NotifyPlaybackEnd(uint punkGraph, [MarshalAs(UnmanagedType.BStr), In] string bstrQueuedUrl, [In] uint dwCurrentContext);

        [DispId(0x1fdc)]
        void NotifyStreamEnd(uint punkGraph);

        [DispId(0x1fde)]
        void NotifyScriptCommand(uint punkGraph, [In, MarshalAs(UnmanagedType.BStr)] string bstrCommand, [In, MarshalAs(UnmanagedType.BStr)] string bstrParam);

        [DispId(0x1fec)]
        void NotifyEarlyScriptCommand(uint punkGraph, [MarshalAs(UnmanagedType.BStr), In] string bstrCommand, [MarshalAs(UnmanagedType.BStr), In] string bstrParam, [In] double dTime);

        [DispId(0x1fdf)]
        void NotifyMarkerHit(uint punkGraph, [In] int lMarker);

        /// <summary>
        /// punkGraphData is marshaled as IUnknown, so it arrives as a runtime wrapper around the
        /// COM object, or as null if the caller passes a null pointer.
        /// </summary>
        [DispId(0x1fe0)]
        void NotifyGraphError(uint punkGraph, [In] int lErrMajor, [In] int lErrMinor, [In] int lCondition, [In, MarshalAs(UnmanagedType.BStr)] string bstrInfo, [MarshalAs(UnmanagedType.IUnknown), In] object punkGraphData);

        /// <summary>
        /// Realm, site, user and password arrive as strings. pdwFlags is ref, so the handler can
        /// read it and overwrite it. pfCancel is out, so C# requires every implementation to assign
        /// it before returning.
        /// </summary>
        [DispId(0x1fe1)]
        void NotifyAcquireCredentials(uint punkGraph, [MarshalAs(UnmanagedType.BStr), In] string bstrRealm, [MarshalAs(UnmanagedType.BStr), In] string bstrSite, [In, MarshalAs(UnmanagedType.BStr)] string bstrUser, [In, MarshalAs(UnmanagedType.BStr)] string bstrPassword, [In, Out] ref uint pdwFlags, [MarshalAs(UnmanagedType.VariantBool), Out] out bool pfCancel);

        /// <summary>
        /// The value the handler assigns to pfCancel is marshaled back as a VARIANT_BOOL, and the
        /// caller reads it after the call.
        /// </summary>
        [DispId(0x1ff2)]
        void NotifyUntrustedLicense(uint punkGraph, [In, MarshalAs(UnmanagedType.BStr)] string bstrURL, [MarshalAs(UnmanagedType.VariantBool), Out] out bool pfCancel);

        [DispId(0x1fe2)]
        void NotifyLicenseDialog(uint punkGraph, [MarshalAs(UnmanagedType.BStr), In] string bstrURL, [MarshalAs(UnmanagedType.BStr), In] string bstrContent, [In] ref byte pPostData, [In] uint dwPostDataSize, [In] int lResult);

        /// <summary>
        /// pfResult is out, so every implementation must assign it on every path before returning,
        /// including paths that end early.
        /// </summary>
        [DispId(0x1fe3)]
        void NotifyNeedsIndividualization(uint punkGraph, [MarshalAs(UnmanagedType.VariantBool), Out] out bool pfResult);

        [DispId(0x1fe5)]
        void NotifyNewMetadata(uint punkGraph);

        [DispId(0x1fe6)]
        void NotifyNewMediaCaps(uint punkGraph);

        [DispId(0x1fe7)]
        void NotifyDisconnect(uint punkGraph, [In] int lResult);

        [DispId(0x1fe8)]
        void NotifySave(uint punkGraph, [In] int fStarted, [In] int lResult);

        /// <summary>
        /// fDelay is marked In only, so the handler can read it but nothing it does to the value is
        /// sent back.
        /// </summary>
        [DispId(0x1fe9)]
        void NotifyDelayClose(uint punkGraph, [MarshalAs(UnmanagedType.VariantBool), In] bool fDelay);

        [DispId(0x1fea)]
        void NotifyDVD(uint punkGraph, [In] int lEventCode, [In] int lParam1, [In] int lParam2);

        [DispId(0x1feb)]
        void NotifyRequestAppThreadAction(uint punkGraph, [In] uint dwAction);

        [DispId(0x1fee)]
        void NotifyPrerollReady(uint punkGraph);

        [DispId(0x1ff1)]
        void NotifyNewIcons(uint punkGraph);

        [DispId(0x1ff3)]
        void NotifyStepComplete(uint punkGraph);

        [DispId(0x1ff4)]
        void NotifyNewBitrate(uint punkGraph, [In] uint dwBitrate);

        [DispId(0x1ff5)]
        void NotifyGraphCreationPreRender(uint punkGraph, [In] uint punkFilterGraph, [In] uint punkCardeaEncConfig, [In] uint phrContinue, [In] uint hEventToSet);

        [DispId(0x1ff6)]
        void NotifyGraphCreationPostRender(uint punkGraph, [In] uint punkFilterGraph, [In] uint phrContinue, [In] uint hEventToSet);

        [DispId(0x1ffa)]
        void NotifyGraphUserEvent(uint punkGraph, [In] int EventCode);

        [DispId(0x1ff7)]
        void NotifyRevocation(uint punkGraph, [MarshalAs(UnmanagedType.VariantBool), Out] out bool pfResult);

        /// <summary>
        /// Both pfCancel and pfResult are out parameters, so an implementation must assign each of
        /// them before returning, even on a path where only one of them matters.
        /// </summary>
        [DispId(0x1ff8)]
        void NotifyNeedsWMGraphIndividualization(uint punkGraph, [In] uint phWnd, [In] uint hIndivEvent, [MarshalAs(UnmanagedType.VariantBool), Out] out bool pfCancel, [MarshalAs(UnmanagedType.VariantBool), Out] out bool pfResult);

        /// <summary>
        /// Like NotifyStreamEnd and NotifyPrerollReady, this call carries only the graph argument,
        /// so a handler learns nothing beyond which notification arrived.
        /// </summary>
        [DispId(0x1ff9)]
        void NotifyNeedsFullscreen(uint punkGraph);
    }

}
