/*
 * Declares a dispatch COM interface with two read-only string properties and one write-only object
 * property, all reached by DispId through IDispatch.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Interop.WMPLib
{
    [ComImport, Guid("F81B2A59-02BC-4003-8B2F-C124AF66FC66"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IWMPBaseExternal
    {
        // Properties

        [DispId(10012)]
        string appColorLight
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Set-only, because no getter is declared. The object is passed as a VARIANT, which is the
        /// default for object under COM interop.
        /// </summary>
        [DispId(10018)]
        object OnColorChange { set; }

        [DispId(10005)]
        string version
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}
