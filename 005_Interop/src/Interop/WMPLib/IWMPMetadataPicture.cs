/*
 * Declares a dispatch-only COM interface exposing four read-only string properties of a picture:
 * its description, MIME type, picture type and URL. Each is returned as a BSTR.
 */
namespace Interop.WMPLib
{
    using System;
    using System.Runtime.InteropServices;

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("5C29BBE0-F87D-4C45-AA28-A70F0230FFA9"), TypeLibType((short) 0x1040)]
    public interface IWMPMetadataPicture
    {
        [DispId(0x41d)]
		string Description {
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(0x41d)]
			get;
		}

        [DispId(0x41b)]
		string mimeType {
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(0x41b)]
			get;
		}

        [DispId(0x41c)]
		string pictureType {
			[DispId(0x41c)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

        [DispId(0x41e)]
		string URL {
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(0x41e)]
			get;
		}
    }
}
