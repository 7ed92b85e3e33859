/*
 * Declares a dispatch COM interface with an eject call, a drive string and a playlist object, each
 * bound by DispId.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Interop.WMPLib
{
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual), Guid("CFAB6E98-8730-11D3-B388-00C04F68574B")]
    public interface IWMPCdrom
    {
        // Methods

        [DispId(253)]
        void eject();

        // Properties

        [DispId(251)]
        string driveSpecifier
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// No MarshalAs is needed here, because an interface-typed return comes back as a runtime
        /// wrapper around the COM object.
        /// </summary>
        [DispId(252)] IWMPPlaylist Playlist { get; }
    }
}
