/*
 * Declares managed views of COM interfaces, event delegates and enums so .NET code can call a
 * native media component. Dispatch interfaces are reached through IDispatch::Invoke by DispId,
 * while IUnknown-based interfaces are called by vtable slot, so their member order is binding.
 * Sync device objects report their state as the enums below, and video control events reach
 * managed handlers through an event interface and two delegates.
 */
namespace Interop.WMPLib
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Calls go through IDispatch by DispId, so member order here does not matter but each DispId
    /// must match the native component; without PreserveSig, a failing HRESULT surfaces as a
    /// managed exception.
    /// </summary>
    [ComImport, Guid("5F0248C1-62B3-42D7-B927-029119E6AD14"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(0x1040)]
    public interface  IWMPSubscriptionServicePlayMedia
    {
        [DispId(0x272a)]
        void NavigateTaskPaneURL([MarshalAs(UnmanagedType.BStr)] string bstrKeyName, [MarshalAs(UnmanagedType.BStr)] string bstrTaskPane, [MarshalAs(UnmanagedType.BStr)] string bstrParams);
        [DispId(0x2714)]
        void playMedia([MarshalAs(UnmanagedType.BStr)] string bstrURL);
        string appColorButtonHighlight { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x271f)] get; }
        string appColorButtonHoverFace { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x2721)] get; }
        string appColorButtonShadow { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x2720)] get; }
        string appColorDark { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x271e)] get; }
        string appColorLight { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x271c)] get; }
        string appColorMedium { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x271d)] get; }
        /// <summary>
        /// Write-only: the assigned object is passed as a VARIANT and no getter exists, so the
        /// value cannot be read back.
        /// </summary>
        object OnColorChange { [DispId(0x2722)] set; }
        /// <summary>
        /// Getter and setter share DispId 0x272b; IDispatch tells them apart by the property-get
        /// versus property-put invoke flag.
        /// </summary>
        string SelectedTaskPane { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x272b)] get; [DispId(0x272b)] set; }
        string version { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x2715)] get; }
    }

    /// <summary>
    /// Called through the vtable, so methods must stay in this exact order; inserting, removing or
    /// reordering one shifts every later slot and calls the wrong native method.
    /// </summary>
    [ComImport, Guid("82A2986C-0293-4FD0-B279-B21B86C058BE"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(0x100)]
    public interface IWMPSyncDevice
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string friendlyName();
        void put_friendlyName([MarshalAs(UnmanagedType.BStr)] string pbstrName);
        [return: MarshalAs(UnmanagedType.BStr)]
        string deviceName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string deviceId();
        int partnershipIndex();
        /// <summary>
        /// VariantBool marshals a 16-bit VARIANT_BOOL, where 0 is false and any nonzero value is
        /// true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool connected();
        WMPDeviceStatus status();
        WMPSyncState syncState();
        int progress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string getItemInfo([MarshalAs(UnmanagedType.BStr)] string bstrItemName);
        void createPartnership([MarshalAs(UnmanagedType.VariantBool)] bool vbShowUI);
        void deletePartnership();
        void Start();
        void stop();
        void showSettings();
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool isIdentical(Interop.WMPLib.IWMPSyncDevice pDevice);
    }

    /// <summary>
    /// Redeclares every IWMPSyncDevice member in the same order, because a managed COM interface
    /// does not inherit base vtable slots; setItemInfo therefore takes the slot after isIdentical.
    /// </summary>
    [ComImport, Guid("88AFB4B2-140A-44D2-91E6-4543DA467CD1"), TypeLibType(0x100), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IWMPSyncDevice2
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string friendlyName();
        void put_friendlyName([MarshalAs(UnmanagedType.BStr)] string pbstrName);
        [return: MarshalAs(UnmanagedType.BStr)]
        string deviceName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string deviceId();
        int partnershipIndex();
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool connected();
        WMPDeviceStatus status();
        WMPSyncState syncState();
        int progress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string getItemInfo([MarshalAs(UnmanagedType.BStr)] string bstrItemName);
        void createPartnership([MarshalAs(UnmanagedType.VariantBool)] bool vbShowUI);
        void deletePartnership();
        void Start();
        void stop();
        void showSettings();
        /// <summary>
        /// Takes the older interface, so passing an IWMPSyncDevice2 reference makes the runtime
        /// QueryInterface it for IWMPSyncDevice.
        /// </summary>
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool isIdentical(Interop.WMPLib.IWMPSyncDevice pDevice);
        void setItemInfo([MarshalAs(UnmanagedType.BStr)] string bstrItemName, [MarshalAs(UnmanagedType.BStr)] string bstrVal);
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(0x100), Guid("8B5050FF-E0A4-4808-B3A8-893A9E1ED894")]
    public interface IWMPSyncServices
    {
        int deviceCount();
        /// <summary>
        /// Casting the returned device to IWMPSyncDevice2 triggers QueryInterface and throws
        /// InvalidCastException if the object lacks it.
        /// </summary>
        Interop.WMPLib.IWMPSyncDevice getDevice(int lIndex);
    }

    [ComImport, TypeLibType(0x1000), Guid("A85C0477-714C-4A06-B9F6-7C8CA38B45DC"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWMPVideoCtrlEvents
    {
        [DispId(0x1658)]
        void onvideostart();
        [DispId(0x1659)]
        void onvideoend();
    }

    /// <summary>
    /// Links these events to the IWMPVideoCtrlEvents source interface and its provider, which the
    /// runtime uses to hook handlers added with += to the COM object; ComVisible(false) hides this
    /// interface from COM.
    /// </summary>
    [ComEventInterface(typeof(Interop.WMPLib.IWMPVideoCtrlEvents), typeof(Interop.WMPLib.IWMPVideoCtrlEvents_EventProvider)), ComVisible(false)]
    public interface IWMPVideoCtrlEvents_Event
    {
        event Interop.WMPLib.IWMPVideoCtrlEvents_onvideoendEventHandler onvideoend;
        event Interop.WMPLib.IWMPVideoCtrlEvents_onvideostartEventHandler onvideostart;
    }

    public delegate void IWMPVideoCtrlEvents_onvideoendEventHandler();

    public delegate void IWMPVideoCtrlEvents_onvideostartEventHandler();

    [ComImport, TypeLibType(0x1040), Guid("07EC23DA-EF73-4BDE-A40F-F269E0B7AFD6"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWMPVideoSettingsCtrl
    {
        [DispId(0x1710)]
        void reset();

        /// <summary>
        /// Each setting uses one DispId for read and write; no range is enforced here, so the
        /// native control decides what values it accepts.
        /// </summary>
        int brightness { [DispId(0x170c)] get; [DispId(0x170c)] set; }
        int contrast { [DispId(0x170d)] get; [DispId(0x170d)] set; }
        int hue { [DispId(0x170e)] get; [DispId(0x170e)] set; }
        int saturation { [DispId(0x170f)] get; [DispId(0x170f)] set; }
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("43D5AE92-4332-477C-8883-E0B3B063C5D2"), TypeLibType(0x1040)]
    public interface IWMPWindow
    {
        /// <summary>
        /// Arguments go as x, y, height, width, so passing width before height swaps the window's
        /// dimensions.
        /// </summary>
        [DispId(0xce4)]
        void setWindowPos(int x, int y, int height, int width);
        [DispId(0xce9)]
        void openViewAlwaysOnTop([MarshalAs(UnmanagedType.BStr)] string bstrViewID);

        int frameRate { [DispId(0xce5)] get; [DispId(0xce5)] set; }
        int mouseX { [DispId(0xce6)] get; }
        int mouseY { [DispId(0xce7)] get; }
        object onsizing { [DispId(0xce8)] set; }
    }

    /// <summary>
    /// Enum values cross the COM boundary as plain integers, so each number must equal the native
    /// constant; renaming a member is harmless, renumbering is not.
    /// </summary>
    [TypeLibType((short) 0)]
    public enum WMPBurnFormat
    {
        wmpbfAudioCD = 0,
        wmpbfDataCD = 1
    }

    [TypeLibType((short) 0)]
    public enum WMPFolderScanState
    {
        wmpfssUnknown = 0,
        wmpfssScanning = 1,
        wmpfssUpdating = 2,
        wmpfssStopped = 3
    }

    [TypeLibType((short) 0)]
    public enum WMPLibraryType
    {
        wmpltUnknown = 0,
        wmpltAll = 1,
        wmpltLocal = 2,
        wmpltRemote = 3,
        wmpltDisc = 4,
        wmpltPortableDevice = 5
    }

    [TypeLibType((short) 0)]
    public enum WMPRipState
    {
        wmprsUnknown = 0,
        wmprsRipping = 1,
        wmprsStopped = 2
    }

    [TypeLibType((short) 0)]
    public enum WMPSubscriptionDownloadState
    {
        wmpsdlsDownloading = 0,
        wmpsdlsPaused = 1,
        wmpsdlsProcessing = 2,
        wmpsdlsCompleted = 3,
        wmpsdlsCancelled = 4
    }

    /// <summary>
    /// Returned by syncState on both sync device interfaces; a native value outside 0 to 4 still
    /// arrives as an unnamed WMPSyncState value rather than failing.
    /// </summary>
    [TypeLibType((short) 0)]
    public enum WMPSyncState
    {
        wmpssUnknown = 0,
        wmpssSynchronizing = 1,
        wmpssStopped = 2,
        wmpssEstimating = 3,
        wmpssLast = 4
    }

    [TypeLibType((short) 0)]
    public enum WMP_WRITENAMESEX_TYPE
    {
        WMP_WRITENAMES_TYPE_CD_BY_TOC = 0,
        WMP_WRITENAMES_TYPE_CD_BY_CONTENT_ID = 1,
        WMP_WRITENAMES_TYPE_CD_BY_MDQCD = 2,
        WMP_WRITENAMES_TYPE_DVD_BY_DVDID = 3
    }
}
