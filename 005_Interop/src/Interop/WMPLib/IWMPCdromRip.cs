/*
 * Declares a vtable-based COM interface that reports a state and an integer progress, with start
 * and stop calls.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Interop.WMPLib
{
    [ComImport, Guid("56E2294F-69ED-4629-A869-AEA72C0DCC2C"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    public interface IWMPCdromRip
    {
        /// <summary>
        /// Slot order follows declaration order, so these four methods must stay in place.
        /// </summary>
        WMPRipState ripState();
        int ripProgress();
        void startRip();
        void stopRip();
    }

}
