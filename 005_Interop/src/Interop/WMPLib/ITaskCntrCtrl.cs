/*
 * Declares a dispatch COM interface that holds a container object and has an Activate call; the
 * container crosses as a raw IUnknown pointer in both directions.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Interop.WMPLib
{
    /// <summary>
    /// Calls bind by these large DispId values, so each one must match the component's type library
    /// exactly.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual), Guid("891EADB1-1C45-48B0-B704-49A888DA98C4"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITaskCntrCtrl
    {
        // Properties

        [DispId(1610743808)]
        object CurrentContainer { [return: MarshalAs(UnmanagedType.IUnknown)] get; [param: MarshalAs(UnmanagedType.IUnknown)] set; }

        // Methods

        [DispId(1610743810)]
        void Activate();
    }
}
