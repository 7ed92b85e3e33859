/*
 * Declares a second dispatch-only media collection interface that repeats all IWMPMediaCollection
 * members under the same DispIds and adds query-based lookups. createQuery is the only member here
 * that yields an IWMPQuery, so it is called first. The query it returns is then passed to
 * getPlaylistByQuery or getStringCollectionByQuery along with a media type, a sort attribute and
 * an ascending flag. getByAttributeAndMediaType takes the getByAttribute arguments plus a media
 * type string. No C# inheritance links the two collection interfaces, so code holding an
 * IWMPMediaCollection casts to this type, which queries the object for this Guid.
 */
namespace Interop.WMPLib
{
    using System;
    using System.Runtime.InteropServices;

    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType((short) 0x1040), Guid("8BA957F5-FD8C-4791-B82D-F840401EE474"), ComImport]
    public interface IWMPMediaCollection2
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
        [DispId(0x1cb)]
        void remove([MarshalAs(UnmanagedType.Interface)] IWMPMedia pItem, [MarshalAs(UnmanagedType.VariantBool)] bool varfDeleteFile);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x1cd)]
        IWMPStringCollection getAttributeStringCollection([MarshalAs(UnmanagedType.BStr)] string bstrAttribute, [MarshalAs(UnmanagedType.BStr)] string bstrMediaType);
        [DispId(470)]
        int getMediaAtom([MarshalAs(UnmanagedType.BStr)] string bstrItemName);
        [DispId(0x1d7)]
        void setDeleted([MarshalAs(UnmanagedType.Interface)] IWMPMedia pItem, [MarshalAs(UnmanagedType.VariantBool)] bool varfIsDeleted);
        [return: MarshalAs(UnmanagedType.VariantBool)]
        [DispId(0x1d8)]
        bool isDeleted([MarshalAs(UnmanagedType.Interface)] IWMPMedia pItem);
        /// <summary>
        /// Returns an IWMPQuery that the two query methods below accept as their pQuery argument.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x579)]
        IWMPQuery createQuery();
        /// <summary>
        /// fSortAscending is marshaled as VARIANT_BOOL, and bstrSortAttribute names the attribute
        /// the playlist is ordered by.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x57a)]
        IWMPPlaylist getPlaylistByQuery([MarshalAs(UnmanagedType.Interface)] IWMPQuery pQuery, [MarshalAs(UnmanagedType.BStr)] string bstrMediaType, [MarshalAs(UnmanagedType.BStr)] string bstrSortAttribute, [MarshalAs(UnmanagedType.VariantBool)] bool fSortAscending);
        /// <summary>
        /// Takes the same query, media type and sort arguments as getPlaylistByQuery, preceded by
        /// an attribute name as in getAttributeStringCollection, and returns an
        /// IWMPStringCollection.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x57b)]
        IWMPStringCollection getStringCollectionByQuery([MarshalAs(UnmanagedType.BStr)] string bstrAttribute, [MarshalAs(UnmanagedType.Interface)] IWMPQuery pQuery, [MarshalAs(UnmanagedType.BStr)] string bstrMediaType, [MarshalAs(UnmanagedType.BStr)] string bstrSortAttribute, [MarshalAs(UnmanagedType.VariantBool)] bool fSortAscending);
        /// <summary>
        /// Takes the attribute and value strings of getByAttribute plus a media type string, all as
        /// BSTRs.
        /// </summary>
        [DispId(0x57c)]
        IWMPPlaylist getByAttributeAndMediaType([MarshalAs(UnmanagedType.BStr)] string bstrAttribute, [MarshalAs(UnmanagedType.BStr)] string bstrValue, [MarshalAs(UnmanagedType.BStr)] string bstrMediaType);
    }
}
