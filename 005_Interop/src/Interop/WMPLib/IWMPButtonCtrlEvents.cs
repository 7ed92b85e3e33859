/*
 * Lets .NET code subscribe to a COM click notification. IWMPButtonCtrlEvents is the source
 * dispinterface that the component calls, and the delegate gives the handler its shape.
 * IWMPButtonCtrlEvents_Event exposes the notification as a .NET event through the provider named
 * in ComEventInterface.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Interop.WMPLib
{
    [ComVisible(false), ComEventInterface(typeof(IWMPButtonCtrlEvents), typeof(IWMPButtonCtrlEvents_EventProvider))]
    public interface IWMPButtonCtrlEvents_Event
    {
        // Events

        event IWMPButtonCtrlEvents_onclickEventHandler onclick;
    }

    [ComImport, Guid("BB17FFF7-1692-4555-918A-6AF7BFACEDD2"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface IWMPButtonCtrlEvents
    {
        // Methods

        [DispId(5120)]
        void onclick();
    }

    public delegate void IWMPButtonCtrlEvents_onclickEventHandler();
}
