/*
 * Declares a dispatch COM interface with one method, show, which passes its string to the
 * component as a BSTR under DispId 6501.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Interop.WMPLib
{
    [ComImport, Guid("1AD13E0B-4F3A-41DF-9BE2-F9E6FE0A7875"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IWMPAutoMenuCtrl
    {
        // Methods

        [DispId(6501)]
        void show([MarshalAs(UnmanagedType.BStr)] string newVal);
    }
}
