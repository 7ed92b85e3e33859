/*
 * Declares COM interfaces that managed code calls through IDispatch: a settings interface with
 * read-write properties and mode calls, a two-method skin interface, slider-control events, and
 * two string collections read by index. Calls go by the DispId number, not the member name, so the
 * DispId on each accessor has to match its property. MarshalAs fixes the wire types: bool travels
 * as VARIANT_BOOL and string as BSTR. The slider events reach .NET through three pieces: the
 * source interface, its _Event counterpart and one delegate per event method.
 */
using System;
using System.Runtime.InteropServices;

namespace Interop.WMPLib {
	[Guid("FDA937A4-EECE-4DA5-A0B6-39BF89ADE2C2")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComImport]
	public interface IWMPSettings2
	{
		[DispId(101)]
		bool autoStart
		{
			[return: MarshalAs(UnmanagedType.VariantBool)] [DispId(101)] get;
			[param: MarshalAs(UnmanagedType.VariantBool)] [DispId(101)] set;
		}

		[DispId(102)]
		int balance
		{
			[return: MarshalAs(UnmanagedType.I4)] [DispId(102)] get;
			[param: MarshalAs(UnmanagedType.I4)] [DispId(102)] set;
		}

		[DispId(108)]
		string baseURL {
			[return: MarshalAs(UnmanagedType.BStr)] [DispId(108)] get;
			[param: MarshalAs(UnmanagedType.BStr)] [DispId(108)] set;
		}

		/// <summary>
		/// Read-only, and the getter has no MarshalAs, so the int uses the default four-byte
		/// integer marshaling.
		/// </summary>
		[DispId(114)]
		int defaultAudioLanguage {
			[DispId(114)] get;
		}

		[DispId(109)]
		string defaultFrame {
			[return: MarshalAs(UnmanagedType.BStr)] [DispId(109)] get;
			[param: MarshalAs(UnmanagedType.BStr)] [DispId(109)] set;
		}

		[DispId(112)]
		bool enableErrorDialogs
		{
			[return: MarshalAs(UnmanagedType.VariantBool)] [DispId(112)] get;
			[param: MarshalAs(UnmanagedType.VariantBool)] [DispId(112)] set;
		}

		[DispId(103)]
		bool invokeURLs
		{
			[return: MarshalAs(UnmanagedType.VariantBool)] [DispId(103)] get;
			[param: MarshalAs(UnmanagedType.VariantBool)] [DispId(103)] set;
		}

		/// <summary>
		/// Read-only BSTR; it shares the access-rights name with requestMediaAccessRights, which
		/// takes the desired access as a string.
		/// </summary>
		[DispId(115)]
		string mediaAccessRights {
			[return: MarshalAs(UnmanagedType.BStr)] [DispId(115)] get;
		}

		[DispId(104)]
		bool mute
		{
			[return: MarshalAs(UnmanagedType.VariantBool)] [DispId(104)] get;
			[param: MarshalAs(UnmanagedType.VariantBool)] [DispId(104)] set;
		}

		[DispId(105)]
		int playCount
		{
			[return: MarshalAs(UnmanagedType.I4)] [DispId(105)] get;
			[param: MarshalAs(UnmanagedType.I4)] [DispId(105)] set;
		}

		/// <summary>
		/// The getter has no MarshalAs, but a double marshals as an eight-byte real by default,
		/// matching the R8 on the setter.
		/// </summary>
		[DispId(106)]
		double rate
		{
			[DispId(106)] get;
			[param: MarshalAs(UnmanagedType.R8)] [DispId(106)] set;
		}

		[DispId(107)]
		int volume
		{
			[return: MarshalAs(UnmanagedType.I4)] [DispId(107)] get;
			[param: MarshalAs(UnmanagedType.I4)] [DispId(107)] set;
		}

		[DispId(113)]
		[return: MarshalAs(UnmanagedType.VariantBool)]
		bool isAvailable([In][MarshalAs(UnmanagedType.BStr)] string bstrItem);

		[DispId(110)]
		[return: MarshalAs(UnmanagedType.VariantBool)]
		bool getMode([In][MarshalAs(UnmanagedType.BStr)] string bstrMode);

		/// <summary>
		/// Takes the same mode-name BSTR as getMode and pairs it with a VARIANT_BOOL flag.
		/// </summary>
		[DispId(111)]
		void setMode([In][MarshalAs(UnmanagedType.BStr)] string bstrMode, [In][MarshalAs(UnmanagedType.VariantBool)] bool varfMode);

		[DispId(116)]
		[return: MarshalAs(UnmanagedType.VariantBool)]
		bool requestMediaAccessRights([In][MarshalAs(UnmanagedType.BStr)] string bstrDesiredAccess);
	}

	[Guid("8CEA03A2-D0C5-4E97-9C38-A676A639A51D")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComImport]
	public interface IWMPSkinList
	{
		[DispId(6050)]
		void updateBasketColumns();
		[DispId(6051)]
		void highContrastChange();
	}

	/// <summary>
	/// ComEventInterface ties these events to the method of the same name on IWMPSliderCtrlEvents,
	/// through the named provider type. ComVisible(false) keeps this managed-only interface out of
	/// COM.
	/// </summary>
	[ComEventInterface(typeof(IWMPSliderCtrlEvents), typeof(IWMPSliderCtrlEvents_EventProvider))]
	[ComVisible(false)]
	public interface IWMPSliderCtrlEvents_Event
	{
		event IWMPSliderCtrlEvents_ondragbeginEventHandler ondragbegin;

		event IWMPSliderCtrlEvents_ondragendEventHandler ondragend;

		event IWMPSliderCtrlEvents_onpositionchangeEventHandler onpositionchange;
	}

	/// <summary>
	/// Flagged FDispatchable without FDual, so it is a pure dispinterface. Its three methods are
	/// incoming calls matched by DispIds 5430 to 5432.
	/// </summary>
	[Guid("CDAC14D2-8BE4-11D3-BB48-00A0C93CA73A")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComImport]
	public interface IWMPSliderCtrlEvents
	{
		[DispId(5430)]
		void ondragbegin();
		[DispId(5431)]
		void ondragend();
		[DispId(5432)]
		void onpositionchange();
	}

	/// <summary>
	/// Takes no arguments, matching ondragbegin on the source interface; the two delegates after it
	/// do the same for ondragend and onpositionchange.
	/// </summary>
	public delegate void IWMPSliderCtrlEvents_ondragbeginEventHandler();

	public delegate void IWMPSliderCtrlEvents_ondragendEventHandler();

	public delegate void IWMPSliderCtrlEvents_onpositionchangeEventHandler();

	[Guid("4A976298-8C0D-11D3-B389-00C04F68574B")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComImport]
	public interface IWMPStringCollection
	{
		[DispId(401)]
		int count {
			[DispId(401)] get;
		}

		[DispId(402)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string Item([In] int lIndex);
	}

	[Guid("46AD648D-53F1-4A74-92E2-2A1B68D63FD4")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComImport]
	public interface IWMPStringCollection2
	{
		/// <summary>
		/// Reuses DispIds 401 and 402 from IWMPStringCollection, so count and Item are dispatched
		/// by the same numbers on either interface.
		/// </summary>
		[DispId(401)]
		int count {
			[DispId(401)] get;
		}

		[DispId(402)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string Item([In] int lIndex);

		[DispId(1451)]
		[return: MarshalAs(UnmanagedType.VariantBool)]
		bool isIdentical([In, MarshalAs(UnmanagedType.Interface)] IWMPStringCollection2 pIWMPStringCollection2);

		[DispId(1452)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string getItemInfo([In] int lCollectionIndex, [In][MarshalAs(UnmanagedType.BStr)] string bstrItemName);

		/// <summary>
		/// Takes the same index, type and language arguments as getItemInfoByType, which adds an
		/// attribute index.
		/// </summary>
		[DispId(1453)]
		int getAttributeCountByType(
			[In] int lCollectionIndex, 
			[In][MarshalAs(UnmanagedType.BStr)] string bstrType, 
			[In][MarshalAs(UnmanagedType.BStr)] string bstrLanguage);

		/// <summary>
		/// UnmanagedType.Struct on an object return means a VARIANT, so the caller gets a boxed
		/// value whose type depends on the variant.
		/// </summary>
		[DispId(1454)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object getItemInfoByType(
			[In] int lCollectionIndex, 
			[In][MarshalAs(UnmanagedType.BStr)] string bstrType, 
			[In][MarshalAs(UnmanagedType.BStr)] string bstrLanguage, 
			[In] int lAttributeIndex);
    }
}
