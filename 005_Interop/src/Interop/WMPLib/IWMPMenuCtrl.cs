/*
 * Declares a dispatch-only COM interface for building and showing a menu. Items are appended with
 * an int ID and text, separators can be appended, and deleteAllItems clears the menu. Each item is
 * enabled, checked or radio-checked by its ID. show returns an int, showEx takes an ID, and
 * showFlags is a read-write int.
 */
namespace Interop.WMPLib
{
    using System;
    using System.Runtime.InteropServices;

    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("158A7ADC-33DA-4039-A553-BDDBBE389F5C"), ComImport, TypeLibType((short) 0x1040)]
    public interface IWMPMenuCtrl
    {
        [DispId(0x189d)]
        void deleteAllItems();
        [DispId(0x189e)]
        void appendItem(int nID, [MarshalAs(UnmanagedType.BStr)] string bstrItem);
        [DispId(0x189f)]
        void appendSeparator();
        [DispId(0x18a0)]
        void enableItem(int nID, [MarshalAs(UnmanagedType.VariantBool)] bool newVal);
        [DispId(0x18a1)]
        void checkItem(int nID, [MarshalAs(UnmanagedType.VariantBool)] bool newVal);
        [DispId(0x18a2)]
        void checkRadioItem(int nID, [MarshalAs(UnmanagedType.VariantBool)] bool newVal);
        [DispId(0x18a4)]
        int show();
        [DispId(0x18a5)]
        void showEx(int nID);
		int showFlags {
			[DispId(0x18a3)]
			get;
			[param: In]
			[DispId(0x18a3)]
			set;
		}
    }
}
