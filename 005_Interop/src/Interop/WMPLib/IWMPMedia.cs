/*
 * Declares the managed view of a COM media object that is reached only through IDispatch, so each
 * call is routed by its DispId and not by where it sits in the declaration. It offers marker
 * lookups by number, attribute names by index, item info read and written by name or by atom,
 * comparison with another media object and playlist membership. It also has read-only size,
 * duration and marker count properties. Of the properties only name can be written. Strings cross
 * the boundary as BSTRs and booleans as VARIANT_BOOL.
 */
namespace Interop.WMPLib
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid is the interface ID requested from the COM object, and each DispId must match the
    /// type library, since a changed number invokes a different member or none.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType((short) 0x1040), Guid("94D55E95-3FAC-11D3-B155-00C04F79FAA6")]
    public interface IWMPMedia
    {
        /// <summary>
        /// The result arrives as a VARIANT_BOOL, where -1 means true and 0 false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.VariantBool)]
        [DispId(0x2fb)]
        bool isIdentical(IWMPMedia pIWMPMedia);
        [DispId(0x2f3)]
        double getMarkerTime(int MarkerNum);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x2f4)]
        string getMarkerName(int MarkerNum);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(760)]
        string getAttributeName(int lIndex);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x2f9)]
        string getItemInfo([MarshalAs(UnmanagedType.BStr)] string bstrItemName);
        [DispId(0x2fa)]
        void setItemInfo([MarshalAs(UnmanagedType.BStr)] string bstrItemName, [MarshalAs(UnmanagedType.BStr)] string bstrVal);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x2fd)]
        string getItemInfoByAtom(int lAtom);
        [return: MarshalAs(UnmanagedType.VariantBool)]
        [DispId(0x2fe)]
        bool isMemberOf(IWMPPlaylist pPlaylist);
        /// <summary>
        /// Takes the same kind of item name as getItemInfo and setItemInfo, so it can be asked
        /// before a setItemInfo call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.VariantBool)]
        [DispId(0x2ff)]
        bool isReadOnlyItem([MarshalAs(UnmanagedType.BStr)] string bstrItemName);
        [DispId(0x2f7)]
		int attributeCount {
			[DispId(0x2f7)]
			get;
		}

        [DispId(0x2f5)]
		double duration {
			[DispId(0x2f5)]
			get;
		}

        [DispId(0x2f6)]
		string durationString {
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(0x2f6)]
			get;
		}

        [DispId(0x2f1)]
		int imageSourceHeight {
			[DispId(0x2f1)]
			get;
		}

        [DispId(0x2f0)]
		int imageSourceWidth {
			[DispId(0x2f0)]
			get;
		}

        [DispId(0x2f2)]
		int markerCount {
			[DispId(0x2f2)]
			get;
		}

        [DispId(0x2fc)]
		string name {
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(0x2fc)]
			get;
			[param: MarshalAs(UnmanagedType.BStr)]
			[DispId(0x2fc)]
			set;
		}

        [DispId(0x2ef)]
		string sourceURL {
			[DispId(0x2ef)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
    }
}
