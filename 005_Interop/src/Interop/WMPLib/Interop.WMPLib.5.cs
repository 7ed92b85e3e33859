/*
 * Declares managed views of a media player's COM interfaces, so the runtime can bind calls on a
 * COM object to typed C# members. The four player interfaces, the application interface, the
 * playlist array and the playlist collection are dispatch interfaces: each call goes through
 * IDispatch by its DispId, so member order inside them does not matter. The two services
 * interfaces are IUnknown-based, so their calls go through vtable slots in the order they are
 * declared. Casting a COM object to one of these types asks the object for that interface by its
 * Guid, and the cast throws InvalidCastException if the object does not support it. The player
 * interfaces hand out the playlist collection, which in turn hands out playlists and playlist
 * arrays.
 */
namespace Interop.WMPLib
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The player interfaces do not inherit from one another in C#. Each repeats the shared members
    /// under the same DispIds, so a reference typed as one cannot be used as another without a
    /// fresh cast on the COM object.
    /// </summary>
    [Guid("6BF52A4F-394A-11D3-B153-00C04F79FAA6"), TypeLibType((short) 0x1040), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWMPPlayer
    {
        /// <summary>
        /// The DispId on a property and on its accessors must match the number the COM object
        /// expects. A wrong number either invokes a different member or fails when called, not when
        /// compiled.
        /// </summary>
        [DispId(2)]
        WMPOpenState openState { [DispId(2)] get; }
        /// <summary>
        /// URL crosses as a BSTR in both directions, so the runtime allocates and frees the native
        /// string around each get and set.
        /// </summary>
        [DispId(1)]
        string URL { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1)] get; [param: MarshalAs(UnmanagedType.BStr)] [DispId(1)] set; }
        [DispId(4)]
        IWMPControls controls { [DispId(4)] get; }
        [DispId(5)]
        IWMPSettings settings { [DispId(5)] get; }
        /// <summary>
        /// Unlike most properties here, currentMedia and currentPlaylist also have setters, which
        /// pass an interface pointer through IDispatch.
        /// </summary>
        [DispId(6)]
        IWMPMedia currentMedia { [DispId(6)] get; [DispId(6)] set; }
        [DispId(7)]
        IWMPNetwork network { [DispId(7)] get; }
        [DispId(8)]
        IWMPMediaCollection mediaCollection { [DispId(8)] get; }
        [DispId(9)]
        IWMPPlaylistCollection playlistCollection { [DispId(9)] get; }
        [DispId(10)]
        WMPPlayState playState { [DispId(10)] get; }
        [DispId(11)]
        string versionInfo { [DispId(11)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// The [In] attribute makes the argument one-way, so nothing is copied back into the
        /// managed string after the call.
        /// </summary>
        [DispId(12)]
        void launchURL([MarshalAs(UnmanagedType.BStr), In] string bstrURL);
        [DispId(13)]
        IWMPPlaylist currentPlaylist { [DispId(13)] get; [DispId(13)] set; }
        [DispId(14)]
        IWMPCdromCollection cdromCollection { [DispId(14)] get; }
        [DispId(15)]
        IWMPClosedCaption closedCaption { [DispId(15)] get; }
        /// <summary>
        /// DispIds jump from 0x13 to 0x15 in all four player interfaces. The ids must not be
        /// renumbered to close the gap, because the COM object matches each value.
        /// </summary>
        [DispId(0x10)]
        bool isOnline { [DispId(0x10)] [return: MarshalAs(UnmanagedType.VariantBool)] get; }
        /// <summary>
        /// Error is capitalized unlike its neighbours, but the name has no effect on binding, since
        /// calls go by DispId 0x11.
        /// </summary>
        [DispId(0x11)]
        IWMPError Error { [DispId(0x11)] get; }
        [DispId(0x12)]
        string status { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x12)] get; }
        /// <summary>
        /// VariantBool maps the 16-bit VARIANT_BOOL, where -1 is true and 0 is false, onto the
        /// managed bool.
        /// </summary>
        [DispId(0x13)]
        bool enabled { [DispId(0x13)] [return: MarshalAs(UnmanagedType.VariantBool)] get; [DispId(0x13)] [param: MarshalAs(UnmanagedType.VariantBool)] set; }
        [DispId(0x15)]
        bool fullScreen { [DispId(0x15)] [return: MarshalAs(UnmanagedType.VariantBool)] get; [DispId(0x15)] [param: MarshalAs(UnmanagedType.VariantBool)] set; }
        [DispId(0x16)]
        bool enableContextMenu { [DispId(0x16)] [return: MarshalAs(UnmanagedType.VariantBool)] get; [DispId(0x16)] [param: MarshalAs(UnmanagedType.VariantBool)] set; }
        [DispId(0x17)]
        string uiMode { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x17)] get; [param: MarshalAs(UnmanagedType.BStr)] [DispId(0x17)] set; }
        /// <summary>
        /// close is declared last although its DispId is 3. This is harmless in a dispatch
        /// interface, because binding uses the id and not the position.
        /// </summary>
        [DispId(3)]
        void close();
    }

    /// <summary>
    /// IWMPPlayer2 keeps every IWMPPlayer member under the same DispIds and adds stretchToFit and
    /// windowlessVideo at 0x18 and 0x19. It has its own Guid, so the COM object is queried for it
    /// separately.
    /// </summary>
    [Guid("0E6B01D1-D407-4C85-BF5F-1C01F6150280"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComImport, TypeLibType((short) 0x1040)]
    public interface IWMPPlayer2
    {
        [DispId(2)]
        WMPOpenState openState { [DispId(2)] get; }
        /// <summary>
        /// Listing set before get does not change binding, because the runtime chooses property get
        /// or put by accessor, not by order.
        /// </summary>
        [DispId(1)]
        string URL { [param: MarshalAs(UnmanagedType.BStr)] [DispId(1)] set; [return: MarshalAs(UnmanagedType.BStr)] [DispId(1)] get; }
        [DispId(4)]
        IWMPControls controls { [DispId(4)] get; }
        [DispId(5)]
        IWMPSettings settings { [DispId(5)] get; }
        [DispId(6)]
        IWMPMedia currentMedia { [DispId(6)] get; [DispId(6)] set; }
        [DispId(7)]
        IWMPNetwork network { [DispId(7)] get; }
        [DispId(8)]
        IWMPMediaCollection mediaCollection { [DispId(8)] get; }
        [DispId(9)]
        IWMPPlaylistCollection playlistCollection { [DispId(9)] get; }
        [DispId(10)]
        WMPPlayState playState { [DispId(10)] get; }
        [DispId(11)]
        string versionInfo { [return: MarshalAs(UnmanagedType.BStr)] [DispId(11)] get; }
        [DispId(12)]
        void launchURL([In, MarshalAs(UnmanagedType.BStr)] string bstrURL);
        [DispId(13)]
        IWMPPlaylist currentPlaylist { [DispId(13)] get; [DispId(13)] set; }
        [DispId(14)]
        IWMPCdromCollection cdromCollection { [DispId(14)] get; }
        [DispId(15)]
        IWMPClosedCaption closedCaption { [DispId(15)] get; }
        [DispId(0x10)]
        bool isOnline { [return: MarshalAs(UnmanagedType.VariantBool)] [DispId(0x10)] get; }
        [DispId(0x11)]
        IWMPError Error { [DispId(0x11)] get; }
        [DispId(0x12)]
        string status { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x12)] get; }
        [DispId(0x13)]
        bool enabled { [return: MarshalAs(UnmanagedType.VariantBool)] [DispId(0x13)] get; [param: MarshalAs(UnmanagedType.VariantBool)] [DispId(0x13)] set; }
        [DispId(0x15)]
        bool fullScreen { [return: MarshalAs(UnmanagedType.VariantBool)] [DispId(0x15)] get; [param: MarshalAs(UnmanagedType.VariantBool)] [DispId(0x15)] set; }
        [DispId(0x16)]
        bool enableContextMenu { [param: MarshalAs(UnmanagedType.VariantBool)] [DispId(0x16)] set; [return: MarshalAs(UnmanagedType.VariantBool)] [DispId(0x16)] get; }
        [DispId(0x17)]
        string uiMode { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x17)] get; [param: MarshalAs(UnmanagedType.BStr)] [DispId(0x17)] set; }
        [DispId(0x18)]
        bool stretchToFit { [param: MarshalAs(UnmanagedType.VariantBool)] [DispId(0x18)] set; [return: MarshalAs(UnmanagedType.VariantBool)] [DispId(0x18)] get; }
        [DispId(0x19)]
        bool windowlessVideo { [return: MarshalAs(UnmanagedType.VariantBool)] [DispId(0x19)] get; [param: MarshalAs(UnmanagedType.VariantBool)] [DispId(0x19)] set; }
        [DispId(3)]
        void close();
    }

    /// <summary>
    /// IWMPPlayer3 carries the IWMPPlayer2 members unchanged and adds only dvd.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("54062B68-052A-4C25-A39F-8B63346511D4"), TypeLibType((short) 0x1040)]
    public interface IWMPPlayer3
    {
        [DispId(2)]
        WMPOpenState openState { [DispId(2)] get; }
        [DispId(1)]
        string URL { [DispId(1)] [param: MarshalAs(UnmanagedType.BStr)] set; [return: MarshalAs(UnmanagedType.BStr)] [DispId(1)] get; }
        [DispId(4)]
        IWMPControls controls { [DispId(4)] get; }
        [DispId(5)]
        IWMPSettings settings { [DispId(5)] get; }
        [DispId(6)]
        IWMPMedia currentMedia { [DispId(6)] get; [DispId(6)] set; }
        [DispId(7)]
        IWMPNetwork network { [DispId(7)] get; }
        [DispId(8)]
        IWMPMediaCollection mediaCollection { [DispId(8)] get; }
        [DispId(9)]
        IWMPPlaylistCollection playlistCollection { [DispId(9)] get; }
        [DispId(10)]
        WMPPlayState playState { [DispId(10)] get; }
        [DispId(11)]
        string versionInfo { [return: MarshalAs(UnmanagedType.BStr)] [DispId(11)] get; }
        [DispId(12)]
        void launchURL([In, MarshalAs(UnmanagedType.BStr)] string bstrURL);
        [DispId(13)]
        IWMPPlaylist currentPlaylist { [DispId(13)] get; [DispId(13)] set; }
        [DispId(14)]
        IWMPCdromCollection cdromCollection { [DispId(14)] get; }
        [DispId(15)]
        IWMPClosedCaption closedCaption { [DispId(15)] get; }
        [DispId(0x10)]
        bool isOnline { [return: MarshalAs(UnmanagedType.VariantBool)] [DispId(0x10)] get; }
        [DispId(0x11)]
        IWMPError Error { [DispId(0x11)] get; }
        [DispId(0x12)]
        string status { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x12)] get; }
        [DispId(0x13)]
        bool enabled { [return: MarshalAs(UnmanagedType.VariantBool)] [DispId(0x13)] get; [param: MarshalAs(UnmanagedType.VariantBool)] [DispId(0x13)] set; }
        [DispId(0x15)]
        bool fullScreen { [DispId(0x15)] [return: MarshalAs(UnmanagedType.VariantBool)] get; [DispId(0x15)] [param: MarshalAs(UnmanagedType.VariantBool)] set; }
        [DispId(0x16)]
        bool enableContextMenu { [return: MarshalAs(UnmanagedType.VariantBool)] [DispId(0x16)] get; [param: MarshalAs(UnmanagedType.VariantBool)] [DispId(0x16)] set; }
        [DispId(0x17)]
        string uiMode { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x17)] get; [param: MarshalAs(UnmanagedType.BStr)] [DispId(0x17)] set; }
        [DispId(0x18)]
        bool stretchToFit { [return: MarshalAs(UnmanagedType.VariantBool)] [DispId(0x18)] get; [DispId(0x18)] [param: MarshalAs(UnmanagedType.VariantBool)] set; }
        [DispId(0x19)]
        bool windowlessVideo { [param: MarshalAs(UnmanagedType.VariantBool)] [DispId(0x19)] set; [return: MarshalAs(UnmanagedType.VariantBool)] [DispId(0x19)] get; }
        /// <summary>
        /// DispId 40 is written in decimal; it equals 0x28, so it sits just after windowlessVideo's
        /// 0x19.
        /// </summary>
        [DispId(40)]
        IWMPDVD dvd { [DispId(40)] get; }
        [DispId(3)]
        void close();
    }

    /// <summary>
    /// IWMPPlayer4 is a superset of IWMPPlayer3 that adds isRemote, playerApplication, openPlayer,
    /// newPlaylist and newMedia. Its members appear in a different order, with URL and close near
    /// the end, which works because it too binds by DispId.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType((short) 0x1040), Guid("6C497D62-8919-413C-82DB-E935FB3EC584")]
    public interface IWMPPlayer4
    {
        /// <summary>
        /// openState is marshaled explicitly as a 4-byte signed integer, so the enum value is read
        /// from the dispatch result as I4.
        /// </summary>
        [DispId(2)]
        WMPOpenState openState { [return: MarshalAs(UnmanagedType.I4)] [DispId(2)] get; }
        /// <summary>
        /// Interface marshaling hands back the result as a COM interface pointer wrapped for
        /// managed use. The caller can cast that wrapper to any other interface the object
        /// supports.
        /// </summary>
        [DispId(4)]
        IWMPControls controls { [return: MarshalAs(UnmanagedType.Interface)] [DispId(4)] get; }
        [DispId(5)]
        IWMPSettings settings { [return: MarshalAs(UnmanagedType.Interface)] [DispId(5)] get; }
        [DispId(7)]
        IWMPNetwork network { [return: MarshalAs(UnmanagedType.Interface)] [DispId(7)] get; }
        [DispId(8)]
        IWMPMediaCollection mediaCollection { [return: MarshalAs(UnmanagedType.Interface)] [DispId(8)] get; }
        [DispId(9)]
        IWMPPlaylistCollection playlistCollection { [return: MarshalAs(UnmanagedType.Interface)] [DispId(9)] get; }
        [DispId(10)]
        WMPPlayState playState { [DispId(10)] get; }
        [DispId(14)]
        IWMPCdromCollection cdromCollection { [DispId(14)] get; }
        [DispId(15)]
        IWMPClosedCaption closedCaption { [DispId(15)] get; }
        [DispId(0x10)]
        bool isOnline { [return: MarshalAs(UnmanagedType.VariantBool)] [DispId(0x10)] get; }
        [DispId(0x11)]
        IWMPError Error { [DispId(0x11)] get; }
        [DispId(0x12)]
        string status { [DispId(0x12)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x13)]
        bool enabled { [DispId(0x13)] [return: MarshalAs(UnmanagedType.VariantBool)] get; [param: MarshalAs(UnmanagedType.VariantBool)] [DispId(0x13)] set; }
        [DispId(0x15)]
        bool fullScreen { [return: MarshalAs(UnmanagedType.VariantBool)] [DispId(0x15)] get; [param: MarshalAs(UnmanagedType.VariantBool)] [DispId(0x15)] set; }
        [DispId(0x16)]
        bool enableContextMenu { [return: MarshalAs(UnmanagedType.VariantBool)] [DispId(0x16)] get; [param: MarshalAs(UnmanagedType.VariantBool)] [DispId(0x16)] set; }
        [DispId(0x17)]
        string uiMode { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x17)] get; [DispId(0x17)] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x18)]
        bool stretchToFit { [param: MarshalAs(UnmanagedType.VariantBool)] [DispId(0x18)] set; [return: MarshalAs(UnmanagedType.VariantBool)] [DispId(0x18)] get; }
        [DispId(0x19)]
        bool windowlessVideo { [DispId(0x19)] [return: MarshalAs(UnmanagedType.VariantBool)] get; [DispId(0x19)] [param: MarshalAs(UnmanagedType.VariantBool)] set; }
        [DispId(0x1a)]
        bool isRemote { [DispId(0x1a)] [return: MarshalAs(UnmanagedType.VariantBool)] get; }
        /// <summary>
        /// This is the only member here that returns IWMPPlayerApplication.
        /// </summary>
        [DispId(0x1b)]
        IWMPPlayerApplication playerApplication { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x1b)] get; }
        /// <summary>
        /// openPlayer and launchURL both take one in-only BSTR URL but have different DispIds, 0x1c
        /// and 12. Swapping them at a call site reaches a different member of the COM object.
        /// </summary>
        [DispId(0x1c)]
        void openPlayer([MarshalAs(UnmanagedType.BStr), In] string bstrURL);
        [DispId(40)]
        IWMPDVD dvd { [return: MarshalAs(UnmanagedType.Interface)] [DispId(40)] get; }
        [DispId(1)]
        string URL { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1)] get; [DispId(1)] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(11)]
        string versionInfo { [return: MarshalAs(UnmanagedType.BStr)] [DispId(11)] get; }
        /// <summary>
        /// This newPlaylist takes a name and a URL, unlike IWMPPlaylistCollection.newPlaylist,
        /// which takes only a name. They are separate members on separate interfaces.
        /// </summary>
        [DispId(0x29)]
        IWMPPlaylist newPlaylist([MarshalAs(UnmanagedType.BStr), In] string bstrName, [In, MarshalAs(UnmanagedType.BStr)] string bstrURL);
        [DispId(12)]
        void launchURL([MarshalAs(UnmanagedType.BStr), In] string bstrURL);
        [DispId(13)]
        IWMPPlaylist currentPlaylist { [DispId(13)] get; [param: MarshalAs(UnmanagedType.Interface)] [DispId(13)] set; }
        [DispId(6)]
        IWMPMedia currentMedia { [DispId(6)] get; [param: MarshalAs(UnmanagedType.Interface)] [DispId(6)] set; }
        [DispId(3)]
        void close();
        /// <summary>
        /// newMedia returns an IWMPMedia built from a URL, which is the type currentMedia's setter
        /// accepts.
        /// </summary>
        [DispId(0x2a)]
        IWMPMedia newMedia([MarshalAs(UnmanagedType.BStr), In] string bstrURL);
    }

    /// <summary>
    /// IWMPPlayerApplication uses DispIds from 0x44d to 0x450, declared in reverse numeric order.
    /// As with the player interfaces, declared order does not matter for dispatch.
    /// </summary>
    [ComImport, Guid("40897764-CEAB-47BE-AD4A-8E28537F9BBF"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType((short) 0x1040)]
    public interface IWMPPlayerApplication
    {
        /// <summary>
        /// hasDisplay and playerDocked are read-only flags that arrive as VARIANT_BOOL.
        /// </summary>
        [DispId(0x450)]
        bool hasDisplay { [return: MarshalAs(UnmanagedType.VariantBool)] [DispId(0x450)] get; }
        [DispId(0x44f)]
        bool playerDocked { [return: MarshalAs(UnmanagedType.VariantBool)] [DispId(0x44f)] get; }
        /// <summary>
        /// These two methods take no arguments and return nothing, so a failure reported by the COM
        /// object reaches the caller only as a COMException.
        /// </summary>
        [DispId(0x44d)]
        void switchToPlayerApplication();
        [DispId(0x44e)]
        void switchToControl();
    }

    /// <summary>
    /// IWMPPlayerServices is IUnknown-based and has no DispIds, so its methods bind by vtable slot.
    /// activateUIPlugin, setTaskPane and setTaskPaneURL must keep this order, because inserting or
    /// reordering a method would send calls to the wrong native function.
    /// </summary>
    [TypeLibType((short) 0), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("1D01FBDB-ADE2-4C8D-9842-C190B95C3306")]
    public interface IWMPPlayerServices
    {
        void activateUIPlugin([MarshalAs(UnmanagedType.BStr), In] string bstrPlugin);
        void setTaskPane([MarshalAs(UnmanagedType.BStr), In] string bstrTaskPane);
        /// <summary>
        /// All three arguments are in-only BSTRs passed by position, so the compiler cannot catch a
        /// swapped pane name, URL or friendly name.
        /// </summary>
        void setTaskPaneURL([MarshalAs(UnmanagedType.BStr), In] string bstrTaskPane, [In, MarshalAs(UnmanagedType.BStr)] string bstrURL, [In, MarshalAs(UnmanagedType.BStr)] string bstrFriendlyName);
    }

    /// <summary>
    /// IWMPPlayerServices2 repeats the three IWMPPlayerServices methods in the same slots and
    /// appends setBackgroundProcessingPriority as the fourth. It does not inherit the first
    /// interface, so the repeated declarations are what keep the slots aligned.
    /// </summary>
    [Guid("1BB1592F-F040-418A-9F71-17C7512B4D70"), TypeLibType((short) 0), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IWMPPlayerServices2
    {
        void activateUIPlugin([MarshalAs(UnmanagedType.BStr), In] string bstrPlugin);
        void setTaskPane([MarshalAs(UnmanagedType.BStr), In] string bstrTaskPane);
        void setTaskPaneURL([MarshalAs(UnmanagedType.BStr), In] string bstrTaskPane, [In, MarshalAs(UnmanagedType.BStr)] string bstrURL, [In, MarshalAs(UnmanagedType.BStr)] string bstrFriendlyName);
        /// <summary>
        /// The priority travels as a string, so the accepted values are whatever the COM object
        /// recognizes, and nothing on the managed side checks them.
        /// </summary>
        void setBackgroundProcessingPriority([In, MarshalAs(UnmanagedType.BStr)] string bstrPriority);
    }

    /// <summary>
    /// IWMPPlaylistArray is a read-only view: count reports how many playlists it holds and Item
    /// fetches one by index. The COM object, not this declaration, enforces the index range.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("679409C0-99F7-11D3-9FB7-00105AA620BB"), TypeLibType((short) 0x1040), ComImport]
    public interface IWMPPlaylistArray
    {
        /// <summary>
        /// Item is a method, not an indexer, so C# callers write array.Item(i). Each call crosses
        /// into the COM object and returns a wrapped IWMPPlaylist.
        /// </summary>
        [DispId(0x1f6)]
        IWMPPlaylist Item(int lIndex);
        /// <summary>
        /// count is fetched through IDispatch on every read, so a loop that tests it on each pass
        /// makes one COM call per test.
        /// </summary>
        [DispId(0x1f5)]
        int count { [DispId(0x1f5)] get; }
    }

    /// <summary>
    /// IWMPPlaylistCollection creates, finds, removes and imports playlists, and its lookups return
    /// IWMPPlaylistArray instead of single playlists.
    /// </summary>
    [ComImport, TypeLibType((short) 0x1040), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("10A13217-23A7-439B-B1C0-D847C79B7774")]
    public interface IWMPPlaylistCollection
    {
        [DispId(0x228)]
        IWMPPlaylist newPlaylist([MarshalAs(UnmanagedType.BStr), In] string bstrName);
        /// <summary>
        /// getAll and getByName both return arrays. A name lookup therefore gives an array whose
        /// count the caller checks before using Item, not a single playlist.
        /// </summary>
        [DispId(0x229)]
        IWMPPlaylistArray getAll();
        [DispId(0x22a)]
        IWMPPlaylistArray getByName([MarshalAs(UnmanagedType.BStr), In] string bstrName);
        /// <summary>
        /// remove takes the playlist wrapper itself, passed as a COM interface pointer by default
        /// marshaling.
        /// </summary>
        [DispId(0x22c)]
        void remove(IWMPPlaylist pItem);
        /// <summary>
        /// DispId 560 is written in decimal; it equals 0x230, which places it between remove and
        /// isDeleted. setDeleted writes a flag on a playlist and isDeleted reads it back, both as
        /// VARIANT_BOOL, and they are distinct from remove.
        /// </summary>
        [DispId(560)]
        void setDeleted(IWMPPlaylist pItem, [MarshalAs(UnmanagedType.VariantBool), In] bool varfIsDeleted);
        [DispId(0x231)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool isDeleted(IWMPPlaylist pItem);
        /// <summary>
        /// importPlaylist takes a playlist and returns one. Whether the result is the same object
        /// as the argument is up to the COM object.
        /// </summary>
        [DispId(0x232)]
        IWMPPlaylist importPlaylist(IWMPPlaylist pItem);
    }
}
