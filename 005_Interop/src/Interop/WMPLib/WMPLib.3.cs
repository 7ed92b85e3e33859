/*
 * Declares managed views of COM interfaces from the WMPLib type library, so .NET code can drive a
 * playlist control, a plugin UI host, a library query, a button event source and remote-media
 * services. Most interfaces are IDispatch-based, so each call is resolved through the DispId on
 * the member rather than by its position. The one IUnknown-based interface is called by vtable
 * slot instead. Strings cross the boundary as BSTRs and booleans as VARIANT_BOOL. Button events
 * reach .NET handlers through an event interface that pairs the source dispinterface with the
 * provider type named in its ComEventInterface attribute and with the parameterless delegates
 * declared after it.
 */
using System;
using System.Runtime.InteropServices;

namespace Interop.WMPLib {
	/// <summary>
	/// Because the interface is marked InterfaceIsIDispatch, the runtime invokes every member by
	/// its DispId. Each getter and setter pair shares one id, so reordering members is harmless,
	/// while changing an id would call a different COM member.
	/// </summary>
	[ComImport, Guid ("5F9CFD92-8CAD-11D3-9A7E-00C04F8EFB70"), TypeLibType (TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), InterfaceType (ComInterfaceType.InterfaceIsIDispatch)]
	public interface IWMPPlaylistCtrl {
		/// <summary>
		/// Colour and image settings are plain BSTR strings. The marshaller passes any text through
		/// unchanged, so any check of the value is left to the COM object when the setter runs.
		/// </summary>
		string backgroundColor { [return: MarshalAs (UnmanagedType.BStr)] [DispId (0x15ec)] get; [DispId (0x15ec)] set; }
		string backgroundImage { [return: MarshalAs (UnmanagedType.BStr)] [DispId (0x15f1)] get; [DispId (0x15f1)] set; }
		string backgroundSplitColor { [return: MarshalAs (UnmanagedType.BStr)] [DispId (0x1622)] get; [DispId (0x1622)] set; }
		/// <summary>
		/// VARIANT_BOOL uses -1 for true and 0 for false, and the MarshalAs on the getter converts
		/// that to a .NET bool.
		/// </summary>
		bool allowColumnSorting { [return: MarshalAs (UnmanagedType.VariantBool)] [DispId (0x15f3)] get; [DispId (0x15f3)] set; }
		bool allowItemEditing { [return: MarshalAs (UnmanagedType.VariantBool)] [DispId (0x15f2)] get; [DispId (0x15f2)] set; }
		bool checkboxesVisible { [return: MarshalAs (UnmanagedType.VariantBool)] [DispId (0x15e9)] get; [DispId (0x15e9)] set; }
		/// <summary>
		/// Only a getter is declared here and for itemCount, so assigning either property does not
		/// compile.
		/// </summary>
		int columnCount { [DispId (0x15e3)] get; }
		string columnOrder { [return: MarshalAs (UnmanagedType.BStr)] [DispId (0x15e4)] get; [DispId (0x15e4)] set; }
		string columns { [return: MarshalAs (UnmanagedType.BStr)] [DispId (0x15e2)] get; [DispId (0x15e2)] set; }
		bool columnsVisible { [return: MarshalAs (UnmanagedType.VariantBool)] [DispId (0x15e5)] get; [DispId (0x15e5)] set; }
		bool copying { [return: MarshalAs (UnmanagedType.VariantBool)] [DispId (0x15f6)] get; [DispId (0x15f6)] set; }
		string disabledItemColor { [return: MarshalAs (UnmanagedType.BStr)] [DispId (0x15ee)] get; [DispId (0x15ee)] set; }
		string dropDownBackgroundImage { [return: MarshalAs (UnmanagedType.BStr)] [DispId (0x1616)] get; [DispId (0x1616)] set; }
		string dropDownImage { [return: MarshalAs (UnmanagedType.BStr)] [DispId (0x1615)] get; [DispId (0x1615)] set; }
		string dropDownList { [return: MarshalAs (UnmanagedType.BStr)] [DispId (0x15f4)] get; [DispId (0x15f4)] set; }
		string dropDownToolTip { [return: MarshalAs (UnmanagedType.BStr)] [DispId (0x15f5)] get; [DispId (0x15f5)] set; }
		bool dropDownVisible { [return: MarshalAs (UnmanagedType.VariantBool)] [DispId (0x15e7)] get; [DispId (0x15e7)] set; }
		bool editButtonVisible { [return: MarshalAs (UnmanagedType.VariantBool)] [DispId (0x1614)] get; [DispId (0x1614)] set; }
		string foregroundColor { [return: MarshalAs (UnmanagedType.BStr)] [DispId (0x15ed)] get; [DispId (0x15ed)] set; }
		float hueShift { [DispId (0x1617)] get; [DispId (0x1617)] set; }
		int itemCount { [DispId (0x160b)] get; }
		string itemErrorColor { [return: MarshalAs (UnmanagedType.BStr)] [DispId (0x160a)] get; [DispId (0x160a)] set; }
		string itemPlayingBackgroundColor { [return: MarshalAs (UnmanagedType.BStr)] [DispId (0x15f0)] get; [DispId (0x15f0)] set; }
		string itemPlayingColor { [return: MarshalAs (UnmanagedType.BStr)] [DispId (0x15ef)] get; [DispId (0x15ef)] set; }
		string itemSelectedBackgroundColor { [return: MarshalAs (UnmanagedType.BStr)] [DispId (0x1620)] get; [DispId (0x1620)] set; }
		string itemSelectedBackgroundFocusLostColor { [return: MarshalAs (UnmanagedType.BStr)] [DispId (0x1621)] get; [DispId (0x1621)] set; }
		string itemSelectedColor { [return: MarshalAs (UnmanagedType.BStr)] [DispId (0x161e)] get; [DispId (0x161e)] set; }
		string itemSelectedFocusLostColor { [return: MarshalAs (UnmanagedType.BStr)] [DispId (0x161f)] get; [DispId (0x161f)] set; }
		string leftStatus { [return: MarshalAs (UnmanagedType.BStr)] [DispId (0x1612)] get; [DispId (0x1612)] set; }
		/// <summary>
		/// No MarshalAs is given, so the playlist crosses as an interface pointer and is read back
		/// as a runtime callable wrapper over the COM object.
		/// </summary>
		IWMPPlaylist Playlist {
			[DispId (0x15e1)] get;
			[DispId (0x15e1)] set;
		}
		bool playlistItemsVisible { [return: MarshalAs (UnmanagedType.VariantBool)] [DispId (0x15e8)] get; [DispId (0x15e8)] set; }
		string rightStatus { [return: MarshalAs (UnmanagedType.BStr)] [DispId (0x1613)] get; [DispId (0x1613)] set; }
		float saturation { [DispId (0x1618)] get; [DispId (0x1618)] set; }
		string statusColor { [return: MarshalAs (UnmanagedType.BStr)] [DispId (0x161a)] get; [DispId (0x161a)] set; }
		string statusTextColor { [return: MarshalAs (UnmanagedType.BStr)] [DispId (0x1623)] get; [DispId (0x1623)] set; }
		bool toolbarVisible { [return: MarshalAs (UnmanagedType.VariantBool)] [DispId (0x161c)] get; [DispId (0x161c)] set; }
		/// <summary>
		/// These methods return void and PreserveSig is not set, so a failing HRESULT from the COM
		/// object surfaces as an exception instead of a return code.
		/// </summary>
		[DispId (0x15f7)]
		void copy ();
		[DispId (0x15f8)]
		void abortCopy ();
		[DispId (0x15f9)]
		void deleteSelected ();
		[DispId (0x15fa)]
		void deleteSelectedFromLibrary ();
		[DispId (0x15fc)]
		void moveSelectedUp ();
		[DispId (0x15fd)]
		void moveSelectedDown ();
		/// <summary>
		/// The target playlist is passed as an interface pointer, so it must be a COM playlist
		/// object obtained through these interop types.
		/// </summary>
		[DispId (0x15fe)]
		void addSelectedToPlaylist (IWMPPlaylist pdispPlaylist);
		[DispId (0x15ff)]
		int getNextSelectedItem (int nStartIndex);
		[DispId (0x1600)]
		int getNextCheckedItem (int nStartIndex);
		[DispId (0x1601)]
		void setSelectedState (int nIndex, [MarshalAs (UnmanagedType.VariantBool)] bool vbSelected);
		[DispId (0x1602)]
		void setCheckedState (int nIndex, [MarshalAs (UnmanagedType.VariantBool)] bool vbChecked);
		[DispId (0x1603)]
		void sortColumn (int nIndex);
		[DispId (0x1604)]
		void setColumnResizeMode (int nIndex, [MarshalAs (UnmanagedType.BStr)] string newMode);
		[DispId (0x1605)]
		void setColumnWidth (int nIndex, int nWidth);
		/// <summary>
		/// Both item accessors take the same int index used by the selection and check methods and
		/// return wrapped COM objects for that item.
		/// </summary>
		[DispId (0x160c)]
		IWMPMedia itemMedia (int nIndex);
		[DispId (0x160d)]
		IWMPPlaylist itemPlaylist (int nIndex);
		/// <summary>
		/// The numbered variants have DispIds distinct from the unnumbered methods with identical
		/// signatures, so each binds to a separate COM member.
		/// </summary>
		[DispId (0x160e)]
		int getNextSelectedItem2 (int nStartIndex);
		[DispId (0x160f)]
		int getNextCheckedItem2 (int nStartIndex);
		[DispId (0x1610)]
		void setSelectedState2 (int nIndex, [MarshalAs (UnmanagedType.VariantBool)] bool vbSelected);
		[DispId (0x1611)]
		void setCheckedState2 (int nIndex, [MarshalAs (UnmanagedType.VariantBool)] bool vbChecked);
	}

	/// <summary>
	/// getProperty returns object, which the runtime fills from a VARIANT, so callers receive a
	/// boxed .NET value or a COM wrapper and must cast it. setProperty likewise packs newVal into a
	/// VARIANT.
	/// </summary>
	[ComImport, TypeLibType (TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid ("5D0AD945-289E-45C5-A9C6-F301F0152108"), InterfaceType (ComInterfaceType.InterfaceIsIDispatch)]
	public interface IWMPPluginUIHost {
		string backgroundColor { [return: MarshalAs (UnmanagedType.BStr)] [DispId (0x1839)] get; [DispId (0x1839)] set; }
		string objectID { [return: MarshalAs (UnmanagedType.BStr)] [DispId (0x183a)] get; [DispId (0x183a)] set; }
		[DispId (0x183b)]
		object getProperty ([MarshalAs (UnmanagedType.BStr)] string bstrName);
		[DispId (0x183c)]
		void setProperty ([MarshalAs (UnmanagedType.BStr)] string bstrName, object newVal);
	}

	/// <summary>
	/// All three parts of a condition are BSTRs, so any numeric or other value must be formatted as
	/// text by the caller before it is added.
	/// </summary>
	[ComImport, TypeLibType (TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid ("A00918F3-A6B0-4BFB-9189-FD834C7BC5A5"), InterfaceType (ComInterfaceType.InterfaceIsIDispatch)]
	public interface IWMPQuery {
		[DispId (0x547)]
		void addCondition ([MarshalAs (UnmanagedType.BStr)] string bstrAttribute, [MarshalAs (UnmanagedType.BStr)] string bstrOperator, [MarshalAs (UnmanagedType.BStr)] string bstrValue);
		[DispId (0x548)]
		void beginNextGroup ();
	}

	/// <summary>
	/// Marked FDispatchable without FDual, so this is a pure dispinterface describing calls made by
	/// the event source. A sink receives them only through IDispatch with these DispIds, which must
	/// match the source's ids exactly.
	/// </summary>
	[ComImport, TypeLibType (TypeLibTypeFlags.FDispatchable), Guid ("50FC8D31-67AC-11D3-BD4C-00C04F6EA5AE"), InterfaceType (ComInterfaceType.InterfaceIsIDispatch)]
	public interface IWMPRegionalButtonEvents {
		[DispId (0x14f0)]
		void onblur ();
		[DispId (0x14f1)]
		void onfocus ();
		[DispId (0x14f2)]
		void onclick ();
		[DispId (0x14f3)]
		void ondblclick ();
		[DispId (0x14f4)]
		void onmousedown ();
		[DispId (0x14f5)]
		void onmouseup ();
		[DispId (0x14f6)]
		void onmousemove ();
		[DispId (0x14f7)]
		void onmouseover ();
		[DispId (0x14f8)]
		void onmouseout ();
		[DispId (0x14f9)]
		void onkeypress ();
		[DispId (0x14fa)]
		void onkeydown ();
		[DispId (0x14fb)]
		void onkeyup ();
	}

	/// <summary>
	/// ComVisible(false) keeps this managed-only interface out of COM. The runtime uses the
	/// provider type in the ComEventInterface attribute to implement event add and remove, hooking
	/// handlers to the dispinterface above.
	/// </summary>
	[ComEventInterface (typeof (IWMPRegionalButtonEvents), typeof (IWMPRegionalButtonEvents_EventProvider)), ComVisible (false)]
	public interface IWMPRegionalButtonEvents_Event {
		event IWMPRegionalButtonEvents_onblurEventHandler onblur;
		event IWMPRegionalButtonEvents_onfocusEventHandler onfocus;
		event IWMPRegionalButtonEvents_onclickEventHandler onclick;
		event IWMPRegionalButtonEvents_ondblclickEventHandler ondblclick;
		event IWMPRegionalButtonEvents_onmousedownEventHandler onmousedown;
		event IWMPRegionalButtonEvents_onmouseupEventHandler onmouseup;
		event IWMPRegionalButtonEvents_onmousemoveEventHandler onmousemove;
		event IWMPRegionalButtonEvents_onmouseoverEventHandler onmouseover;
		event IWMPRegionalButtonEvents_onmouseoutEventHandler onmouseout;
		event IWMPRegionalButtonEvents_onkeypressEventHandler onkeypress;
		event IWMPRegionalButtonEvents_onkeydownEventHandler onkeydown;
		event IWMPRegionalButtonEvents_onkeyupEventHandler onkeyup;
	}

	/// <summary>
	/// Each delegate is parameterless and returns void, matching the argument-free methods of the
	/// source dispinterface so the provider can forward calls directly.
	/// </summary>
	public delegate void IWMPRegionalButtonEvents_onblurEventHandler ();

	public delegate void IWMPRegionalButtonEvents_onclickEventHandler ();

	public delegate void IWMPRegionalButtonEvents_ondblclickEventHandler ();

	public delegate void IWMPRegionalButtonEvents_onfocusEventHandler ();

	public delegate void IWMPRegionalButtonEvents_onkeydownEventHandler ();

	public delegate void IWMPRegionalButtonEvents_onkeypressEventHandler ();

	public delegate void IWMPRegionalButtonEvents_onkeyupEventHandler ();

	public delegate void IWMPRegionalButtonEvents_onmousedownEventHandler ();

	public delegate void IWMPRegionalButtonEvents_onmousemoveEventHandler ();

	public delegate void IWMPRegionalButtonEvents_onmouseoutEventHandler ();

	public delegate void IWMPRegionalButtonEvents_onmouseoverEventHandler ();

	public delegate void IWMPRegionalButtonEvents_onmouseupEventHandler ();

	/// <summary>
	/// Unlike the others, this interface is IUnknown-based, so its methods are called by vtable
	/// slot in declaration order. Moving or inserting a member would call the wrong native method.
	/// </summary>
	[ComImport, Guid ("CBB92747-741F-44FE-AB5B-F1A48F3B2A59"), TypeLibType (TypeLibTypeFlags.FOleAutomation), InterfaceType (ComInterfaceType.InterfaceIsIUnknown)]
	public interface IWMPRemoteMediaServices {
		/// <summary>
		/// Results come back through out BSTR parameters that the marshaller copies into .NET
		/// strings, and a failing HRESULT is turned into an exception.
		/// </summary>
		void GetServiceType ([MarshalAs (UnmanagedType.BStr)] out string pbstrType);
		void GetApplicationName ([MarshalAs (UnmanagedType.BStr)] out string pbstrName);
		/// <summary>
		/// ppDispatch is marshalled as IDispatch, so the caller receives a late-bound COM object
		/// together with the name returned beside it.
		/// </summary>
		void GetScriptableObject ([MarshalAs (UnmanagedType.BStr)] out string pbstrName, [MarshalAs (UnmanagedType.IDispatch)] out object ppDispatch);
		void GetCustomUIMode ([MarshalAs (UnmanagedType.BStr)] out string pbstrFile);
	}
}
