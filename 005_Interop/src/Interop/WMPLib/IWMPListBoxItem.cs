/*
 * Declares a dispatch-only COM interface whose one member is a write-only string property, value.
 */
namespace Interop.WMPLib
{
    using System;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType((short) 0x1040), Guid("D255DFB8-C22A-42CF-B8B7-F15D7BCF65D6"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWMPListBoxItem
    {
        [DispId(0x17e7)]
		string value {
			[DispId(0x17e7)]
			set;
		}
    }
}
