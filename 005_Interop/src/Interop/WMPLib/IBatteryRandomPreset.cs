/*
 * Same shape as IBatteryPreset but under its own IID, so a cast to this type queries the COM
 * object for a different interface.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Interop.WMPLib
{
    [ComImport, Guid("F85E2D65-207D-48DB-84B1-915E1735DB17"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IBatteryRandomPreset
    {
        // Properties

        [DispId(1)]
        string title
        {
            // Reads and writes both marshal the title as a BSTR, under the single DispId 1.
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}
