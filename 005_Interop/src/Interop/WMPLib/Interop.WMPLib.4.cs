/*
 * Declares the managed shapes of native COM interfaces so the runtime can call into an unmanaged
 * component; nothing here has a body, and every call is marshaled to the COM object behind the
 * reference. One interface is dispatch-based and exposes positioning, animation, accessibility and
 * appearance members of a layout subview. The other four are vtable-based and cover looking up
 * libraries by type, reading a library's name, type, media collection and item info, comparing two
 * libraries, and querying or showing sharing state.
 */
namespace Interop.WMPLib {
    using System;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Because this interface is IDispatch-only, each call is routed by its DispId rather than by
    /// its position, so the order of members here does not matter, but each DispId must match the
    /// native type library or the call reaches the wrong member.
    /// </summary>
    [Guid("72F486B1-0D43-11D3-BD3F-00C04F6EA5AE"), TypeLibType(4160), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    public interface IWMPLayoutSubView {
        [DispId(0x7df)]
        void moveTo(int newX, int newY, int moveTime);
        [DispId(0x7e5)]
        void slideTo(int newX, int newY, int moveTime);
        [DispId(0x7ea)]
        void moveSizeTo(int newX, int newY, int newWidth, int newHeight, int moveTime, [MarshalAs(UnmanagedType.VariantBool)] bool fSlide);
        [DispId(0x7e1)]
        void alphaBlendTo(int newVal, int alphaTime);
        [DispId(0x7e0)]
        int alphaBlend { get; set; }
        [DispId(0x7e2)]
        string accName { [return: MarshalAs(UnmanagedType.BStr)] get; set; }
        [DispId(0x7e4)]
        string accKeyboardShortcut { [return: MarshalAs(UnmanagedType.BStr)] get; set; }
        [DispId(0x7e3)]
        string accDescription { [return: MarshalAs(UnmanagedType.BStr)] get; set; }
        [DispId(0x8fd)]
        string backgroundColor { [return: MarshalAs(UnmanagedType.BStr)] get; set; }
        [DispId(0x8fe)]
        string backgroundImage { [return: MarshalAs(UnmanagedType.BStr)] get; set; }
        [DispId(0x8ff)]
        bool backgroundTiled { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }
        [DispId(0x900)]
        float backgroundImageHueShift { get; set; }
        [DispId(0x901)]
        float backgroundImageSaturation { get; set; }
        [DispId(0x902)]
        bool resizeBackgroundImage { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }
        [DispId(0x7e7)]
        int bottom { get; set; }
        [DispId(0x7e9)]
        string nineGridMargins { [return: MarshalAs(UnmanagedType.BStr)] get; set; }
        [DispId(0x7d8)]
        string clippingColor { [return: MarshalAs(UnmanagedType.BStr)] get; set; }
        [DispId(0x7d7)]
        string clippingImage { [return: MarshalAs(UnmanagedType.BStr)] get; set; }
        [DispId(0x7d1)]
        string elementType { [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x7da)]
        bool enabled { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }
        [DispId(0x7d5)]
        int height { get; set; }
        [DispId(0x7dd)]
        string horizontalAlignment { [return: MarshalAs(UnmanagedType.BStr)] get; set; }
        [DispId(0x7d0)]
        string ID { [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x7d2)]
        int left { get; set; }
        [DispId(0x7dc)]
        bool passThrough { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }
        [DispId(0x7e8)]
        bool resizeImages { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }
        [DispId(0x7eb)]
        string resizeOptimize { [return: MarshalAs(UnmanagedType.BStr)] get; set; }
        [DispId(0x7e6)]
        int right { get; set; }
        [DispId(0x7ec)]
        float rotation { get; set; }
        [DispId(0x7db)]
        bool tabStop { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }
        [DispId(0x7d3)]
        int top { get; set; }
        [DispId(0x8fc)]
        string transparencyColor { [return: MarshalAs(UnmanagedType.BStr)] get; set; }
        [DispId(0x7de)]
        string verticalAlignment { [return: MarshalAs(UnmanagedType.BStr)] get; set; }
        [DispId(0x7d9)]
        bool visible { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }
        [DispId(0x7d4)]
        int width { get; set; }
        [DispId(0x7d6)]
        int zIndex { get; set; }
    }
    
    /// <summary>
    /// As an IUnknown-based interface, calls bind by vtable slot, so these methods must stay in the
    /// native order; reordering or inserting one shifts every later call. With PreserveSig off, a
    /// failing HRESULT surfaces as an exception instead of a return value.
    /// </summary>
    [TypeLibType(0x100), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("3DF47861-7DF1-4C1F-A81B-4C26F0F7A7C6")]
    [ComImport]
    public interface IWMPLibrary {
        [return: MarshalAs(UnmanagedType.BStr)]
        string name();
        WMPLibraryType type();
        IWMPMediaCollection mediaCollection();
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool isIdentical(IWMPLibrary pIWMPLibrary);
    }

    /// <summary>
    /// The four IWMPLibrary methods are repeated first, in the same order, because a managed COM
    /// interface does not inherit base vtable slots; this keeps getItemInfo in the fifth slot.
    /// </summary>
    [Guid("DD578A4E-79B1-426C-BF8F-3ADD9072500B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(0x100)]
    [ComImport]
    public interface IWMPLibrary2 {
        [return: MarshalAs(UnmanagedType.BStr)]
        string name();
        WMPLibraryType type();
        IWMPMediaCollection mediaCollection();
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool isIdentical(IWMPLibrary pIWMPLibrary);
        [return: MarshalAs(UnmanagedType.BStr)]
        string getItemInfo([MarshalAs(UnmanagedType.BStr)] string bstrItemName);
    }
    
    [TypeLibType(0x100), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("39C2F8D5-1CF2-4D5E-AE09-D73492CF9EAA")]
    [ComImport]
    public interface IWMPLibraryServices {
        /// <summary>
        /// The WMPLibraryType argument is passed as its underlying integer value.
        /// </summary>
        int getCountByType(WMPLibraryType wmplt);
        IWMPLibrary getLibraryByType(WMPLibraryType wmplt, int lIndex);
    }
    
    [TypeLibType(0x100), Guid("82CBA86B-9F04-474B-A365-D6DD1466E541"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    public interface IWMPLibrarySharingServices {
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool isLibraryShared();
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool isLibrarySharingEnabled();
        /// <summary>
        /// No result is returned; only a failing HRESULT, raised as an exception, reports a
        /// problem.
        /// </summary>
        void showLibrarySharing();
    }
}
