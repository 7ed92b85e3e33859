/*
 * Declares a dispatch COM interface with one read-write string property, which the runtime reaches
 * through IDispatch by its DispId.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Interop.WMPLib
{
    [ComImport, Guid("40C6BDE7-9C90-49D4-AD20-BEF81A6C5F22"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IBatteryPreset
    {
        // Properties

        [DispId(1)]
        string title
        {
            // Both accessors convert between .NET strings and COM BSTRs. The getter and setter
            // share DispId 1 and differ only in the kind of invoke.
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}
