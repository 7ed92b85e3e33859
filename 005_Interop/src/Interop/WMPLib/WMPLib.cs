/*
 * Declares managed views of COM dispatch interfaces so .NET code can drive a COM object model:
 * audio effects and equalizer settings, an edit control, download collections and their items, and
 * an error queue. Each interface is imported with a fixed interface identifier and marked
 * IDispatch-only. Every call is therefore routed through IDispatch by the dispatch id on the
 * member, not by its position, and strings and booleans are converted to BSTR and VARIANT_BOOL on
 * the way. The download types chain together: a manager hands out collections, and a collection
 * creates or returns download items. No state or logic lives here; all behaviour belongs to the
 * COM object behind each reference.
 */
namespace Interop.WMPLib {
    /// <summary>
    /// The GUID is the interface identifier the runtime asks the COM object for when a reference is
    /// cast to this interface, so it must stay exactly as written. Because the interface is
    /// IDispatch-only, the order of members here carries no meaning; only each DispId does.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("BBD6801A-A1D4-4D05-9F2D-29E0024C3FD9")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWMPDolbyDigitalSettingsCtrl {
        
        [System.Runtime.InteropServices.DispIdAttribute(5950)]
        void reset();
        
        /// <summary>
        /// Getter and setter share dispatch id 5951, and the runtime tells them apart by invoking
        /// as property-get or property-put. Every read-write property in this file is bound that
        /// way.
        /// </summary>
        int currentPreset {
            [System.Runtime.InteropServices.DispIdAttribute(5951)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5951)]
            set;
        }
    }

    /// <summary>
    /// Collection of downloads, indexed by int. Items come back as IWMPDownloadItem2 rather than
    /// IWMPDownloadItem.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("0A319C7F-85F9-436C-B88E-82FD88000E1C")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWMPDownloadCollection {
        
        /// <summary>
        /// count is 1202 but is declared before ID at 1201; the mismatch between declaration order
        /// and id order is harmless because binding goes by id.
        /// </summary>
        int count {
            [System.Runtime.InteropServices.DispIdAttribute(1202)]
            get;
        }
        
        int ID {
            [System.Runtime.InteropServices.DispIdAttribute(1201)]
            get;
        }
        
        /// <summary>
        /// Returns the item at lItem as an IWMPDownloadItem2; which indexes are accepted is decided
        /// by the COM object, since nothing here checks the range.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1203)]
        IWMPDownloadItem2 Item(int lItem);
        
        /// <summary>
        /// Both strings cross as BSTRs, and a null string crosses as a null BSTR. The newly created
        /// item is handed back through the same IWMPDownloadItem2 view that Item uses.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1204)]
        IWMPDownloadItem2 startDownload([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrSourceURL, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrType);
        
        /// <summary>
        /// Takes an int index of the same form that Item accepts.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1205)]
        void removeItem(int lItem);
        
        /// <summary>
        /// clear has its own dispatch id, 1206, separate from removeItem's 1205.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1206)]
        void clear();
    }

    /// <summary>
    /// Read-only description of one download plus pause, resume and cancel. Its dispatch ids 1251
    /// to 1258 are reused unchanged by IWMPDownloadItem2.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("C9470E8E-3F6B-46A9-A0A9-452815C34297")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWMPDownloadItem {
        
        /// <summary>
        /// The returned BSTR is copied into a managed string and released by the interop layer, so
        /// callers never free it.
        /// </summary>
        string sourceURL {
            [System.Runtime.InteropServices.DispIdAttribute(1251)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// size and progress are plain ints with ids 1252 and 1254; this declaration defines no
        /// units or relationship between them.
        /// </summary>
        int size {
            [System.Runtime.InteropServices.DispIdAttribute(1252)]
            get;
        }
        
        int progress {
            [System.Runtime.InteropServices.DispIdAttribute(1254)]
            get;
        }
        
        /// <summary>
        /// type has id 1253 yet is declared after progress at 1254; as elsewhere, only the id
        /// matters.
        /// </summary>
        string type {
            [System.Runtime.InteropServices.DispIdAttribute(1253)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// The enum crosses as its underlying integer, so a value the COM side returns that has no
        /// named member still arrives, just unnamed.
        /// </summary>
        WMPSubscriptionDownloadState downloadState {
            [System.Runtime.InteropServices.DispIdAttribute(1255)]
            get;
        }
        
        /// <summary>
        /// pause, resume and cancel take 1256, 1257 and 1258 in declaration order.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1256)]
        void pause();
        
        [System.Runtime.InteropServices.DispIdAttribute(1257)]
        void resume();
        
        [System.Runtime.InteropServices.DispIdAttribute(1258)]
        void cancel();
    }

    /// <summary>
    /// Repeats every dispatch id of IWMPDownloadItem and adds getItemInfo. The two interfaces are
    /// not related by inheritance in C#, so converting a reference from one to the other makes the
    /// runtime query the object for the other GUID, which can fail if the object lacks it.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("9FBB3336-6DA3-479D-B8FF-67D46E20A987")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWMPDownloadItem2 {
        
        string sourceURL {
            [System.Runtime.InteropServices.DispIdAttribute(1251)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        int size {
            [System.Runtime.InteropServices.DispIdAttribute(1252)]
            get;
        }
        
        int progress {
            [System.Runtime.InteropServices.DispIdAttribute(1254)]
            get;
        }
        
        string type {
            [System.Runtime.InteropServices.DispIdAttribute(1253)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        WMPSubscriptionDownloadState downloadState {
            [System.Runtime.InteropServices.DispIdAttribute(1255)]
            get;
        }
        
        /// <summary>
        /// Takes an item name as a BSTR and returns a BSTR. Its id 1301 sits outside the 1251 to
        /// 1258 block shared with IWMPDownloadItem.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1301)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string getItemInfo([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrItemName);
        
        [System.Runtime.InteropServices.DispIdAttribute(1256)]
        void pause();
        
        [System.Runtime.InteropServices.DispIdAttribute(1257)]
        void resume();
        
        [System.Runtime.InteropServices.DispIdAttribute(1258)]
        void cancel();
    }

    /// <summary>
    /// Entry point of the download chain: it returns IWMPDownloadCollection references, which in
    /// turn return IWMPDownloadItem2 references.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("E15E9AD1-8F20-4CC4-9EC7-1A328CA86A0D")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWMPDownloadManager {
        
        /// <summary>
        /// Looks up a collection by an int identifier; which identifiers exist is known only to the
        /// COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1151)]
        IWMPDownloadCollection getDownloadCollection(int lCollectionId);
        
        /// <summary>
        /// Creates a collection with no arguments, as opposed to getDownloadCollection, which looks
        /// one up.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1152)]
        IWMPDownloadCollection createDownloadCollection();
    }

    /// <summary>
    /// DefaultMemberAttribute names value as the default member for late-bound and reflection
    /// callers. This matches value's dispatch id 0, the standard IDispatch id for an object's
    /// default member.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("70E1217C-C617-4CFD-BD8A-69CA2043E70B")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Reflection.DefaultMemberAttribute("value")]
    public interface IWMPEditCtrl {
        
        /// <summary>
        /// Selection positions are plain ints. getSelectionStart, getSelectionEnd and setSelection
        /// use ids 6013 to 6015, so a caller can read both ends and later restore them with
        /// setSelection.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6013)]
        int getSelectionStart();
        
        [System.Runtime.InteropServices.DispIdAttribute(6014)]
        int getSelectionEnd();
        
        [System.Runtime.InteropServices.DispIdAttribute(6015)]
        void setSelection(int nStart, int nEnd);
        
        /// <summary>
        /// The replacement text crosses as a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6016)]
        void replaceSelection([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string newVal);
        
        /// <summary>
        /// getLineIndex and getLineFromChar each map one int to another inside the control; the
        /// numbering base is defined on the COM side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6017)]
        int getLineIndex(int nIndex);
        
        [System.Runtime.InteropServices.DispIdAttribute(6018)]
        int getLineFromChar(int nPosition);
        
        /// <summary>
        /// getLine takes id 6012, just below the 6013 to 6018 method block, even though it is
        /// declared last among the methods.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6012)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string getLine(int nIndex);
        
        /// <summary>
        /// Colors are exchanged as strings, not numeric values, so their format is whatever the COM
        /// object accepts.
        /// </summary>
        string backgroundColor {
            [System.Runtime.InteropServices.DispIdAttribute(6006)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(6006)]
            set;
        }
        
        /// <summary>
        /// The getter's return is marked VARIANT_BOOL, the 16-bit COM boolean where true is -1 and
        /// false is 0. The setter has no MarshalAs, so its bool travels as a VARIANT of boolean
        /// type through IDispatch.
        /// </summary>
        bool border {
            [System.Runtime.InteropServices.DispIdAttribute(6000)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(6000)]
            set;
        }
        
        /// <summary>
        /// editStyle, fontFace, fontStyle and justification are free-form strings, so nothing here
        /// limits which values are accepted.
        /// </summary>
        string editStyle {
            [System.Runtime.InteropServices.DispIdAttribute(6002)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(6002)]
            set;
        }
        
        string fontFace {
            [System.Runtime.InteropServices.DispIdAttribute(6009)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(6009)]
            set;
        }
        
        /// <summary>
        /// fontSize is an int; its unit is not stated in this declaration.
        /// </summary>
        int fontSize {
            [System.Runtime.InteropServices.DispIdAttribute(6007)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(6007)]
            set;
        }
        
        string fontStyle {
            [System.Runtime.InteropServices.DispIdAttribute(6008)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(6008)]
            set;
        }
        
        string foregroundColor {
            [System.Runtime.InteropServices.DispIdAttribute(6005)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(6005)]
            set;
        }
        
        string justification {
            [System.Runtime.InteropServices.DispIdAttribute(6001)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(6001)]
            set;
        }
        
        /// <summary>
        /// Read-only, so assigning to it does not compile; the line count can change only through
        /// the control.
        /// </summary>
        int lineCount {
            [System.Runtime.InteropServices.DispIdAttribute(6011)]
            get;
        }
        
        bool readOnly {
            [System.Runtime.InteropServices.DispIdAttribute(6004)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(6004)]
            set;
        }
        
        /// <summary>
        /// textLimit is a read-write int with id 6010, alongside the other layout properties.
        /// </summary>
        int textLimit {
            [System.Runtime.InteropServices.DispIdAttribute(6010)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(6010)]
            set;
        }
        
        /// <summary>
        /// Dispatch id 0 makes this the control's default property, the member a late-bound caller
        /// reaches when it reads or writes the object itself.
        /// </summary>
        string value {
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            set;
        }
        
        bool wordWrap {
            [System.Runtime.InteropServices.DispIdAttribute(6003)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(6003)]
            set;
        }
    }

    /// <summary>
    /// Control for visual effects: stepping through effects and presets, querying effects by index,
    /// and switching between windowed and full-screen modes.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("A9EFAB80-0A60-4C3F-BBD1-4558DD2A9769")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWMPEffectsCtrl {
        
        /// <summary>
        /// next and previous use ids 5502 and 5503, distinct from nextEffect and previousEffect at
        /// 5509 and 5510. Whatever separates the two pairs is decided by the COM object, not here.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5502)]
        void next();
        
        [System.Runtime.InteropServices.DispIdAttribute(5503)]
        void previous();
        
        [System.Runtime.InteropServices.DispIdAttribute(5504)]
        void settings();
        
        [System.Runtime.InteropServices.DispIdAttribute(5509)]
        void nextEffect();
        
        [System.Runtime.InteropServices.DispIdAttribute(5510)]
        void previousEffect();
        
        /// <summary>
        /// nextPreset and previousPreset take ids 5511 and 5512, next to currentPreset at 5513.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5511)]
        void nextPreset();
        
        [System.Runtime.InteropServices.DispIdAttribute(5512)]
        void previousPreset();
        
        /// <summary>
        /// Indexed lookups whose count comes from effectCount; the index range is checked, if at
        /// all, on the COM side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5521)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string effectTitle(int index);
        
        [System.Runtime.InteropServices.DispIdAttribute(5522)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string effectType(int index);
        
        /// <summary>
        /// allowAll is a read-write VARIANT_BOOL with id 5501.
        /// </summary>
        bool allowAll {
            [System.Runtime.InteropServices.DispIdAttribute(5501)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5501)]
            set;
        }
        
        /// <summary>
        /// The getter returns the raw IDispatch pointer typed as object, so callers need late
        /// binding or a cast to a known interface to use it.
        /// </summary>
        object currentEffect {
            [System.Runtime.InteropServices.DispIdAttribute(5505)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5505)]
            set;
        }
        
        /// <summary>
        /// Read-only count with id 5515, separate from effectCount at 5520.
        /// </summary>
        int currentEffectPresetCount {
            [System.Runtime.InteropServices.DispIdAttribute(5515)]
            get;
        }
        
        string currentEffectTitle {
            [System.Runtime.InteropServices.DispIdAttribute(5506)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// currentEffectType can be both read and written, unlike currentEffectTitle just above,
        /// which is read-only.
        /// </summary>
        string currentEffectType {
            [System.Runtime.InteropServices.DispIdAttribute(5507)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5507)]
            set;
        }
        
        /// <summary>
        /// The preset number is a read-write int. Its valid range comes from
        /// currentEffectPresetCount.
        /// </summary>
        int currentPreset {
            [System.Runtime.InteropServices.DispIdAttribute(5513)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5513)]
            set;
        }
        
        string currentPresetTitle {
            [System.Runtime.InteropServices.DispIdAttribute(5514)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// effectCanGoFullScreen and effectHasPropertyPage are read-only flags, while fullScreen
        /// and windowed below can be written.
        /// </summary>
        bool effectCanGoFullScreen {
            [System.Runtime.InteropServices.DispIdAttribute(5517)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
            get;
        }
        
        int effectCount {
            [System.Runtime.InteropServices.DispIdAttribute(5520)]
            get;
        }
        
        bool effectHasPropertyPage {
            [System.Runtime.InteropServices.DispIdAttribute(5518)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
            get;
        }
        
        /// <summary>
        /// fullScreen and windowed are independent dispatch members (5516 and 5500). Nothing in
        /// this declaration keeps them consistent with each other.
        /// </summary>
        bool fullScreen {
            [System.Runtime.InteropServices.DispIdAttribute(5516)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5516)]
            set;
        }
        
        bool windowed {
            [System.Runtime.InteropServices.DispIdAttribute(5500)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5500)]
            set;
        }
    }

    /// <summary>
    /// Equalizer and audio-enhancement settings: per-band gain, presets, cross-fade, normalization
    /// and speaker options, all applied by the COM object.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("2BD3716F-A914-49FB-8655-996D5F495498")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWMPEqualizerSettingsCtrl {
        
        /// <summary>
        /// Read-only band count, which presumably bounds the index passed to gainLevels.
        /// </summary>
        int bands {
            [System.Runtime.InteropServices.DispIdAttribute(5801)]
            get;
        }
        
        bool bypass {
            [System.Runtime.InteropServices.DispIdAttribute(5800)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5800)]
            set;
        }
        
        /// <summary>
        /// Both gainLevels overloads share dispatch id 5815 and differ only by argument count. The
        /// one-argument form returns the float gain for iIndex, and the two-argument form passes
        /// iIndex and a new value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5815)]
        float gainLevels(int iIndex);
        
        [System.Runtime.InteropServices.DispIdAttribute(5815)]
        void gainLevels(int iIndex, float value);
        
        /// <summary>
        /// crossFade is a bool toggle with id 5832, and crossFadeWindow an int with id 5833; their
        /// units and interaction are defined on the COM side.
        /// </summary>
        bool crossFade {
            [System.Runtime.InteropServices.DispIdAttribute(5832)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5832)]
            set;
        }
        
        int crossFadeWindow {
            [System.Runtime.InteropServices.DispIdAttribute(5833)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5833)]
            set;
        }
        
        /// <summary>
        /// currentPreset is a read-write int. Preset titles come from presetTitle, and the preset
        /// count from presetCount.
        /// </summary>
        int currentPreset {
            [System.Runtime.InteropServices.DispIdAttribute(5818)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5818)]
            set;
        }
        
        string currentPresetTitle {
            [System.Runtime.InteropServices.DispIdAttribute(5819)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Read-only speaker name string, alongside the writable speakerSize int at 5822.
        /// </summary>
        string currentSpeakerName {
            [System.Runtime.InteropServices.DispIdAttribute(5823)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        bool enableSplineTension {
            [System.Runtime.InteropServices.DispIdAttribute(5826)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5826)]
            set;
        }
        
        bool enhancedAudio {
            [System.Runtime.InteropServices.DispIdAttribute(5821)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5821)]
            set;
        }
        
        /// <summary>
        /// Each gainLevelN property has dispatch id 5803 plus N. For example, gainLevel1 maps to
        /// 5804 and gainLevel10 maps to 5813.
        /// </summary>
        float gainLevel1 {
            [System.Runtime.InteropServices.DispIdAttribute(5804)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5804)]
            set;
        }
        
        /// <summary>
        /// Declared in alphabetical rather than numeric order, so gainLevel10 sits before
        /// gainLevel2. Its id 5813 is still the highest of the ten.
        /// </summary>
        float gainLevel10 {
            [System.Runtime.InteropServices.DispIdAttribute(5813)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5813)]
            set;
        }
        
        float gainLevel2 {
            [System.Runtime.InteropServices.DispIdAttribute(5805)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5805)]
            set;
        }
        
        float gainLevel3 {
            [System.Runtime.InteropServices.DispIdAttribute(5806)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5806)]
            set;
        }
        
        float gainLevel4 {
            [System.Runtime.InteropServices.DispIdAttribute(5807)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5807)]
            set;
        }
        
        float gainLevel5 {
            [System.Runtime.InteropServices.DispIdAttribute(5808)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5808)]
            set;
        }
        
        float gainLevel6 {
            [System.Runtime.InteropServices.DispIdAttribute(5809)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5809)]
            set;
        }
        
        float gainLevel7 {
            [System.Runtime.InteropServices.DispIdAttribute(5810)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5810)]
            set;
        }
        
        float gainLevel8 {
            [System.Runtime.InteropServices.DispIdAttribute(5811)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5811)]
            set;
        }
        
        float gainLevel9 {
            [System.Runtime.InteropServices.DispIdAttribute(5812)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5812)]
            set;
        }
        
        /// <summary>
        /// normalization is a writable flag. normalizationAverage and normalizationPeak below are
        /// read-only floats the caller can only observe.
        /// </summary>
        bool normalization {
            [System.Runtime.InteropServices.DispIdAttribute(5829)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5829)]
            set;
        }
        
        float normalizationAverage {
            [System.Runtime.InteropServices.DispIdAttribute(5830)]
            get;
        }
        
        float normalizationPeak {
            [System.Runtime.InteropServices.DispIdAttribute(5831)]
            get;
        }
        
        int presetCount {
            [System.Runtime.InteropServices.DispIdAttribute(5820)]
            get;
        }
        
        int speakerSize {
            [System.Runtime.InteropServices.DispIdAttribute(5822)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5822)]
            set;
        }
        
        /// <summary>
        /// splineTension is a float with id 5827. The bool enableSplineTension (5826) is a separate
        /// member, and nothing here ties the two together.
        /// </summary>
        float splineTension {
            [System.Runtime.InteropServices.DispIdAttribute(5827)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5827)]
            set;
        }
        
        /// <summary>
        /// truBassLevel and wowLevel are read-write ints with ids 5824 and 5825; their ranges are
        /// enforced, if at all, by the COM object.
        /// </summary>
        int truBassLevel {
            [System.Runtime.InteropServices.DispIdAttribute(5824)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5824)]
            set;
        }
        
        int wowLevel {
            [System.Runtime.InteropServices.DispIdAttribute(5825)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5825)]
            set;
        }
        
        /// <summary>
        /// reset has id 5814, directly after the ten gainLevel ids (5804 to 5813) and before
        /// gainLevels at 5815.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5814)]
        void reset();
        
        /// <summary>
        /// nextPreset and previousPreset use ids 5816 and 5817, different from the same-named
        /// methods on IWMPEffectsCtrl, so each interface binds its own members.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5816)]
        void nextPreset();
        
        [System.Runtime.InteropServices.DispIdAttribute(5817)]
        void previousPreset();
        
        /// <summary>
        /// Returns the title for preset iIndex as a BSTR copied into a managed string; the count of
        /// presets is read from presetCount.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5828)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string presetTitle(int iIndex);
    }

    /// <summary>
    /// Queue of errors reported by the COM object: a count, indexed access to each entry, a way to
    /// empty the queue, and webHelp.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("A12DCF7D-14AB-4C1B-A8CD-63909F06025B")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWMPError {
        
        /// <summary>
        /// errorCount uses id 852 but is declared before clearErrorQueue at 851.
        /// </summary>
        int errorCount {
            [System.Runtime.InteropServices.DispIdAttribute(852)]
            get;
        }
        
        /// <summary>
        /// Empties the queue on the COM side; errorCount read afterward reflects whatever the
        /// object then holds.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(851)]
        void clearErrorQueue();
        
        /// <summary>
        /// Returns the entry at dwIndex as an IWMPErrorItem, with errorCount giving how many
        /// entries exist at that moment.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(853)]
        IWMPErrorItem Item(int dwIndex);
        
        /// <summary>
        /// Takes no arguments and returns nothing, so any outcome of webHelp is visible only
        /// through the COM object's own behaviour.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(854)]
        void webHelp();
    }
}
