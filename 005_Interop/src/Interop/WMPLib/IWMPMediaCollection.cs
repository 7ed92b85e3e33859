/*
 * Declares a dispatch-only COM interface over a media collection. add takes a URL and returns an
 * IWMPMedia, getAll returns an IWMPPlaylist, and the getBy methods return one selected by name,
 * genre, author, album or an attribute and value pair. remove, setDeleted and isDeleted each act
 * on one IWMPMedia. getAttributeStringCollection and getMediaAtom answer by attribute or item
 * name. Interface results and arguments are marshaled as COM interface pointers.
 */
namespace Interop.WMPLib
{
    using System;
    using System.Runtime.InteropServices;

    [ComImport, Guid("8363BC22-B4B4-4B19-989D-1CD765749DD1"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType((short) 0x1040)]
    public interface IWMPMediaCollection
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x1c4)]
        IWMPMedia add([MarshalAs(UnmanagedType.BStr)] string bstrURL);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x1c5)]
        IWMPPlaylist getAll();
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x1c6)]
        IWMPPlaylist getByName([MarshalAs(UnmanagedType.BStr)] string bstrName);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x1c7)]
        IWMPPlaylist getByGenre([MarshalAs(UnmanagedType.BStr)] string bstrGenre);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x1c8)]
        IWMPPlaylist getByAuthor([MarshalAs(UnmanagedType.BStr)] string bstrAuthor);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x1c9)]
        IWMPPlaylist getByAlbum([MarshalAs(UnmanagedType.BStr)] string bstrAlbum);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x1ca)]
        IWMPPlaylist getByAttribute([MarshalAs(UnmanagedType.BStr)] string bstrAttribute, [MarshalAs(UnmanagedType.BStr)] string bstrValue);
        /// <summary>
        /// The second argument travels as a VARIANT_BOOL, -1 for true and 0 for false.
        /// </summary>
        [DispId(0x1cb)]
        void remove([MarshalAs(UnmanagedType.Interface)] IWMPMedia pItem, [MarshalAs(UnmanagedType.VariantBool)] bool varfDeleteFile);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x1cd)]
        IWMPStringCollection getAttributeStringCollection([MarshalAs(UnmanagedType.BStr)] string bstrAttribute, [MarshalAs(UnmanagedType.BStr)] string bstrMediaType);
        /// <summary>
        /// Returns an int atom for an item name, the same type of value IWMPMedia.getItemInfoByAtom
        /// accepts.
        /// </summary>
        [DispId(470)]
        int getMediaAtom([MarshalAs(UnmanagedType.BStr)] string bstrItemName);
        /// <summary>
        /// Pairs with isDeleted below, which takes the same item and returns a bool.
        /// </summary>
        [DispId(0x1d7)]
        void setDeleted([MarshalAs(UnmanagedType.Interface)] IWMPMedia pItem, [MarshalAs(UnmanagedType.VariantBool)] bool varfIsDeleted);
        [return: MarshalAs(UnmanagedType.VariantBool)]
        [DispId(0x1d8)]
        bool isDeleted([MarshalAs(UnmanagedType.Interface)] IWMPMedia pItem);
    }
}
