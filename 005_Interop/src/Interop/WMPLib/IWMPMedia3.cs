/*
 * Declares a third dispatch-only media interface that repeats all IWMPMedia2 members, Error
 * included, under the same DispIds. It adds two methods that both take a type string and a
 * language string: one returns a count, and the other takes an extra int index and returns an
 * untyped value. As with IWMPMedia2 there is no C# inheritance, so reaching these methods from
 * another media interface needs a cast, which queries the object for this Guid.
 */
namespace Interop.WMPLib
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("F118EFC7-F03A-4FB4-99C9-1C02A5C1065B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType((short) 0x1040), ComImport]
    public interface IWMPMedia3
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
        /// <summary>
        /// Takes the same type and language strings as getItemInfoByType below, which adds an int
        /// index to choose one value.
        /// </summary>
        [DispId(0x301)]
        int getAttributeCountByType([MarshalAs(UnmanagedType.BStr)] string bstrType, [MarshalAs(UnmanagedType.BStr)] string bstrLanguage);
        /// <summary>
        /// The VARIANT result comes back as object, so the caller must check or cast its runtime
        /// type before using it.
        /// </summary>
        [DispId(770)]
        object getItemInfoByType([MarshalAs(UnmanagedType.BStr)] string bstrType, [MarshalAs(UnmanagedType.BStr)] string bstrLanguage, int lIndex);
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
			[DispId(0x2ef)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
    }
}
