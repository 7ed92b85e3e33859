/*
 * Declares a late-bound COM interface with a count and an index lookup. preset returns a bare
 * IDispatch object, and casting it to a typed interface makes the runtime query the object for
 * that interface.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Interop.WMPLib
{
    [ComImport, Guid("F8578BFA-CD8F-4CE1-A684-5B7E85FCA7DC"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IBattery
    {
        // Properties

        [DispId(1)]
        int presetCount { get; }

        // Methods

        [DispId(2)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object preset(int nIndex);
    }
}
