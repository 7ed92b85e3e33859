/*
 * Declares a vtable-based COM interface whose property-like values are plain get and put_ method
 * pairs. The runtime treats each method as returning an HRESULT, throws on failure, and maps a C#
 * return value to a trailing retval parameter.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Interop.WMPLib
{
    /// <summary>
    /// InterfaceIsIUnknown binds by vtable slot, so every method must stay in this exact order;
    /// moving or inserting one calls the wrong slot.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("BD94DBEB-417F-4928-AA06-087D56ED9B59"), TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    public interface IWMPCdromBurn
    {
        // Methods

        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool isAvailable([MarshalAs(UnmanagedType.BStr)] string bstrItem);
        [return: MarshalAs(UnmanagedType.BStr)]
        string getItemInfo([MarshalAs(UnmanagedType.BStr)] string bstrItem);

        [return: MarshalAs(UnmanagedType.BStr)]
        string label();
        void put_label([MarshalAs(UnmanagedType.BStr)] string pbstrLabel);

        WMPBurnFormat burnFormat();
        void put_burnFormat(WMPBurnFormat pwmpbf);

        IWMPPlaylist burnPlaylist();
        void put_burnPlaylist([In, MarshalAs(UnmanagedType.Interface)] IWMPPlaylist ppPlaylist);

        void refreshStatus();

        WMPBurnState burnState();
        int burnProgress();

        void startBurn();
        void stopBurn();
        void erase();
    }

}
