/*
 * Another single-title dispatch interface, told apart from the other preset interfaces only by the
 * GUID that QueryInterface matches on.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Interop.WMPLib
{
    /// <summary>
    /// The order of the attributes on this line has no effect; the runtime reads the GUID and the
    /// dispatch kind whatever their position.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("876E7208-0172-4EBB-B08B-2E1D30DFE44C"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IBatterySavedPreset
    {
        // Properties

        [DispId(1)]
        string title
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}
