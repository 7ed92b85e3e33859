/*
 * Declares a dispatch COM interface made up mostly of read-only string properties, each fetched by
 * its own DispId and marshaled back as a BSTR, plus a few writable values and two methods. Calls
 * go through IDispatch, so the order in which members are declared does not matter. Only each
 * DispId, type and set of accessors must agree with the component. A missing accessor, such as the
 * absent getter on selectedTask, means that direction simply cannot be used from .NET. Failing
 * calls on the COM side surface as exceptions.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Interop.WMPLib
{
    /// <summary>
    /// A cast uses the IID in Guid to query the COM object; the TypeLibType flags mark the
    /// interface as dual and dispatchable.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual), Guid("98BB02D4-ED74-43CC-AD6A-45888F2E0DCC"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWMPBrandDispatch
    {
        // Properties

        [DispId(3025)]
        string albumInfoUrl
        {
            // The return attribute sits on the getter because a property's marshaling is set
            // separately for each accessor.
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(3026)]
        string buyCDUrl
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(3031)]
        string colorPlayer
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(3032)]
        string colorPlayerText
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(3043)]
        bool contentPartnerSelected
        {
            // VariantBool reads a COM VARIANT_BOOL, where true is -1 and false is 0, instead of a
            // four-byte Win32 BOOL.
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
        }

        [DispId(3029)]
        string cookieUrl
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(3030)]
        string downloadStatusUrl
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(3000)]
        string friendlyName
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(3040)]
        string fullServiceName
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(3004)]
        string guideAccText
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(3001)]
        string guideButtonText
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(3002)]
        string guideButtonTip
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(3003)]
        string guideMenuText
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(3017)]
        string guideUrl
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(3027)]
        string htmlViewUrl
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(3021)]
        string imageLargeUrl
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(3023)]
        string imageMenuUrl
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(3022)]
        string imageSmallUrl
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(3024)]
        string infoCenterUrl
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// A plain int with no MarshalAs, read as a 32-bit signed value.
        /// </summary>
        [DispId(3035)]
        int navigateDispid { get; }

        [DispId(3037)]
        string navigatePane
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(3036)]
        string navigateParams
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(3028)]
        string navigateUrl
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// This is the only string property here with both accessors; reads and writes share DispId
        /// 3038.
        /// </summary>
        [DispId(3038)]
        string selectedPane
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The setter hands the component a BSTR built from the .NET string.
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Write-only int: with no getter declared, .NET code cannot read the value back through
        /// this interface.
        /// </summary>
        [DispId(3039)]
        int selectedTask { set; }

        [DispId(3008)]
        string task1AccText
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(3005)]
        string task1ButtonText
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(3006)]
        string task1ButtonTip
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(3007)]
        string task1MenuText
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(3018)]
        string task1Url
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        // Methods

        [DispId(3041)]
        void setNavigateProps([MarshalAs(UnmanagedType.BStr)] string bstrPane, int lDispid, [MarshalAs(UnmanagedType.BStr)] string bstrParams);

        /// <summary>
        /// Takes any COM object as an in-only IUnknown pointer plus a URL string, and converts the
        /// returned BSTR to a .NET string.
        /// </summary>
        [DispId(3042)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string getMediaParams([In, MarshalAs(UnmanagedType.IUnknown)] object pObject, [MarshalAs(UnmanagedType.BStr)] string bstrURL);
    }
}
