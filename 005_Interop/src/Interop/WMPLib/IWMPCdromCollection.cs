/*
 * Declares a dispatch COM interface that looks up IWMPCdrom objects either by integer index or by
 * a drive-specifier string, and reports a count.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Interop.WMPLib
{
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual), Guid("EE4C8FE2-34B2-11D3-A3BF-006097C9B344")]
    public interface IWMPCdromCollection
    {
        // Properties
        [DispId(302)] IWMPCdrom Item(int lIndex);
        [DispId(303)] IWMPCdrom getByDriveSpecifier([MarshalAs(UnmanagedType.BStr)] string bstrDriveSpecifier);

        [DispId(301)]
        int count { get; }
    }
}
