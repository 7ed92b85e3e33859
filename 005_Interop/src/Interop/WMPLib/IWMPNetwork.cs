/*
 * Declares a dispatch-only COM interface over network state. Its method pairs are keyed by a
 * protocol name string, so proxy mode, proxy name, port, exception list and local-bypass flag are
 * each read and written per protocol. Ints cross as 32-bit I4 values and the flag as VARIANT_BOOL.
 * The properties report bandwidth, bit rates, buffering, download progress, frame figures, packet
 * counts and reception quality as ints, plus sourceProtocol as a string. Only bufferingTime and
 * maxBandwidth can be set.
 */
namespace Interop.WMPLib
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("EC21B779-EDEF-462D-BBA4-AD9DDE2B29A7"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType((short) 0x1040), ComImport]
    public interface IWMPNetwork
    {
        /// <summary>
        /// Returns the proxy setting for one protocol as a plain int, the same type
        /// setProxySettings takes for that protocol.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I4)]
        [DispId(0x32d)]
        int getProxySettings([MarshalAs(UnmanagedType.BStr)] string bstrProtocol);
        [DispId(0x32e)]
        void setProxySettings([MarshalAs(UnmanagedType.BStr)] string bstrProtocol, [MarshalAs(UnmanagedType.I4)] int lProxySetting);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x32f)]
        string getProxyName([MarshalAs(UnmanagedType.BStr)] string bstrProtocol);
        [DispId(0x330)]
        void setProxyName([MarshalAs(UnmanagedType.BStr)] string bstrProtocol, [MarshalAs(UnmanagedType.BStr)] string bstrProxyName);
        [return: MarshalAs(UnmanagedType.I4)]
        [DispId(0x331)]
        int getProxyPort([MarshalAs(UnmanagedType.BStr)] string bstrProtocol);
        [DispId(0x332)]
        void setProxyPort([MarshalAs(UnmanagedType.BStr)] string bstrProtocol, [MarshalAs(UnmanagedType.I4)] int lProxyPort);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x333)]
        string getProxyExceptionList([MarshalAs(UnmanagedType.BStr)] string bstrProtocol);
        /// <summary>
        /// The exception list travels as one BSTR, the same form getProxyExceptionList returns.
        /// </summary>
        [DispId(820)]
        void setProxyExceptionList([MarshalAs(UnmanagedType.BStr)] string bstrProtocol, [MarshalAs(UnmanagedType.BStr)] string pbstrExceptionList);
        [return: MarshalAs(UnmanagedType.VariantBool)]
        [DispId(0x335)]
        bool getProxyBypassForLocal([MarshalAs(UnmanagedType.BStr)] string bstrProtocol);
        [DispId(0x336)]
        void setProxyBypassForLocal([MarshalAs(UnmanagedType.BStr)] string bstrProtocol, [MarshalAs(UnmanagedType.VariantBool)] bool fBypassForLocal);
        [DispId(0x321)]
		int bandWidth {
			[DispId(0x321)]
			get;
		}

        [DispId(0x32c)]
		int bitRate {
			[DispId(0x32c)]
			get;
		}

        [DispId(0x327)]
		int bufferingCount {
			[DispId(0x327)]
			get;
		}

        [DispId(0x328)]
		int bufferingProgress {
			[DispId(0x328)]
			get;
		}

        /// <summary>
        /// One of only two writable properties here, with maxBandwidth; [In] on the setter marks
        /// the value as passed into the object only.
        /// </summary>
        [DispId(0x329)]
		int bufferingTime {
			[DispId(0x329)]
			get;
			[param: In]
			[DispId(0x329)]
			set;
		}

        [DispId(0x338)]
		int downloadProgress {
			[DispId(0x338)]
			get;
		}

        [DispId(0x339)]
		int encodedFrameRate {
			[DispId(0x339)]
			get;
		}

        [DispId(810)]
		int frameRate {
			[DispId(810)]
			get;
		}

        [DispId(0x33a)]
		int framesSkipped {
			[DispId(0x33a)]
			get;
		}

        [DispId(0x325)]
		int lostPackets {
			[DispId(0x325)]
			get;
		}

        [DispId(0x337)]
		int maxBandwidth {
			[DispId(0x337)]
			get;
			[param: In]
			[DispId(0x337)]
			set;
		}

        [DispId(0x32b)]
		int maxBitRate {
			[DispId(0x32b)]
			get;
		}

        [DispId(0x324)]
		int receivedPackets {
			[DispId(0x324)]
			get;
		}

        [DispId(0x326)]
		int receptionQuality {
			[DispId(0x326)]
			get;
		}

        [DispId(0x322)]
		int recoveredPackets {
			[DispId(0x322)]
			get;
		}

        /// <summary>
        /// The only string property on this interface; the others are all ints.
        /// </summary>
        [DispId(0x323)]
		string sourceProtocol {
			[DispId(0x323)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
    }
}
