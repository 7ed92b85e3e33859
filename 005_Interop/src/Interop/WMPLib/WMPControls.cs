/*
 * Declares late-bound COM interfaces for WMPLib playback controls and for a custom slider's event
 * source. It also declares the managed event interface and the delegates used to subscribe to that
 * slider. Calls through these interfaces go to IDispatch::Invoke with each member's DispId, so
 * DispId values, not names or declaration order, pick the COM member. IWMPControls3 keeps every
 * IWMPControls member under the same DispId and adds audio-language, step and timecode members.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Interop.WMPLib
{
    /// <summary>
    /// Casting a COM object to this type queries for the Guid below. A changed DispId would reach a
    /// different member or fail at call time.
    /// </summary>
    [ComImport, Guid("74C09E02-F828-11D2-A74B-00A0C905F36E"), TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWMPControls
    {
        /// <summary>
        /// VariantBool turns the COM VARIANT_BOOL, -1 for true and 0 for false, into a managed
        /// bool, and the argument crosses as a BSTR.
        /// </summary>
        [DispId(62)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool isAvailable([MarshalAs(UnmanagedType.BStr)] string bstrItem);
        [DispId(51)]
        void play();
        [DispId(52)]
        void stop();
        [DispId(53)]
        void pause();
        [DispId(54)]
        void fastForward();
        [DispId(55)]
        void fastReverse();
        [DispId(63)]
        void playItem(IWMPMedia pIWMPMedia);
        [DispId(59)]
        void previous();
        [DispId(58)]
        void next();
        /// <summary>
        /// Get and set share DispId 60, and the runtime tells them apart by the invoke kind it
        /// passes.
        /// </summary>
        IWMPMedia currentItem { [DispId(60)] get; [DispId(60)] set; }
        int currentMarker { [DispId(61)] get; [DispId(61)] set; }
        string currentPositionString { [DispId(57)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        double currentPosition { [DispId(56)] get; [DispId(56)] set; }
    }
    [ComImport, Guid("A1D1110E-D545-476A-9A78-AC3E4CB1E6BD"), TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWMPControls3
    {
        [DispId(62)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool isAvailable([MarshalAs(UnmanagedType.BStr)] string bstrItem);
        [DispId(51)]
        void play();
        [DispId(52)]
        void stop();
        [DispId(53)]
        void pause();
        [DispId(54)]
        void fastForward();
        [DispId(55)]
        void fastReverse();
        [DispId(63)]
        void playItem(IWMPMedia pIWMPMedia);
        [DispId(59)]
        void previous();
        [DispId(58)]
        void next();
        IWMPMedia currentItem { [DispId(60)] get; [DispId(60)] set; }
        int currentMarker { [DispId(61)] get; [DispId(61)] set; }
        /// <summary>
        /// Members with DispIds 64 to 71 have no counterpart in IWMPControls, so using them needs
        /// an object that answers a query for this interface's Guid.
        /// </summary>
        int currentAudioLanguageIndex { [DispId(69)] get; [DispId(69)] set; }
        [DispId(70)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string getLanguageName(int lLangID);
        [DispId(67)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string getAudioLanguageDescription(int lIndex);
        [DispId(66)]
        int getAudioLanguageID(int lIndex);
        int audioLanguageCount { [DispId(65)] get; }
        [DispId(64)]
        void step(int lStep);
        string currentPositionString { [DispId(57)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        double currentPosition { [DispId(56)] get; [DispId(56)] set; }
        int currentAudioLanguage { [DispId(68)] get; [DispId(68)] set; }
        string currentPositionTimecode { [DispId(71)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(71)] set; }
    }

    [ComImport, Guid("95F45AA4-ED0A-11D2-BA67-0000F80855E6"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWMPCustomSliderCtrlEvents
    {
        [DispId(5020)]
        void ondragbegin();
        [DispId(5021)]
        void ondragend();
        [DispId(5022)]
        void onpositionchange();
    }

    /// <summary>
    /// ComEventInterface links these events to the COM source interface. It also names the provider
    /// type that the runtime uses to connect a handler on += and disconnect it on -=.
    /// </summary>
    [ComEventInterface(typeof(IWMPCustomSliderCtrlEvents), typeof(IWMPCustomSliderCtrlEvents_EventProvider)), ComVisible(false)]
    public interface IWMPCustomSliderCtrlEvents_Event
    {
        event IWMPCustomSliderCtrlEvents_ondragbeginEventHandler ondragbegin;

        event IWMPCustomSliderCtrlEvents_ondragendEventHandler ondragend;

        event IWMPCustomSliderCtrlEvents_onpositionchangeEventHandler onpositionchange;
    }

    /// <summary>
    /// There is one parameterless delegate per event, matching the argument-free void methods of
    /// the source interface.
    /// </summary>
    public delegate void IWMPCustomSliderCtrlEvents_ondragbeginEventHandler();

    public delegate void IWMPCustomSliderCtrlEvents_ondragendEventHandler();

    public delegate void IWMPCustomSliderCtrlEvents_onpositionchangeEventHandler();
}
