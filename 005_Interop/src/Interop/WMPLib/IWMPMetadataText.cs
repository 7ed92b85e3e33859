/*
 * Declares a dispatch-only COM interface with two read-only BSTR properties, a description and the
 * text itself.
 */
namespace Interop.WMPLib
{
    using System;
    using System.Runtime.InteropServices;

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("769A72DB-13D2-45E2-9C48-53CA9D5B7450"), TypeLibType((short) 0x1040)]
    public interface IWMPMetadataText
    {
        [DispId(0x420)]
		string Description {
			[DispId(0x420)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

        [DispId(0x41f)]
		string text {
			[DispId(0x41f)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
    }
}
