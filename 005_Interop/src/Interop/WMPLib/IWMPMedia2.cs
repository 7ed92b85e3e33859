/*
 * Declares a second dispatch-only interface for a media object that repeats every IWMPMedia member
 * under the same DispIds and adds a read-only Error property returning IWMPErrorItem. It does not
 * inherit IWMPMedia in C#, so code holding an IWMPMedia must cast the object to IWMPMedia2 before
 * it can read Error. That cast asks the COM object for this Guid and throws InvalidCastException
 * if the object does not expose it. isIdentical still takes an IWMPMedia, not this type.
 */
namespace Interop.WMPLib
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("AB7C88BB-143E-4EA4-ACC3-E4350B2106C3"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType((short) 0x1040), ComImport]
    public interface IWMPMedia2
    {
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

        /// <summary>
        /// Error is the only member here that IWMPMedia lacks; its DispId 0x300 is one past the
        /// highest DispId those shared members use.
        /// </summary>
        [DispId(0x300)]
		IWMPErrorItem Error {
			[DispId(0x300)]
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
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(0x2ef)]
			get;
		}
    }
}
