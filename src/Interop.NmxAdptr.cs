/*
 * Declares COM interop shapes: fixed-layout structs and an enum that cross into unmanaged code,
 * and an IUnknown-based interface whose methods return product and component names and build and
 * version numbers, both overall and per file on a given platform. None of it runs managed logic.
 * Each call on IVersionInformation2 goes through the COM object's vtable, and the marshaller
 * converts BSTRs, wide strings and SafeArrays on the way. Field order and method order are part of
 * the binary contract and must match the unmanaged side.
 */
namespace Interop.NmxAdptr
{
    [System.Runtime.InteropServices.Guid("43529BD9-3860-4343-BC7E-697B9F8B344D")]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=4)]
    public struct InternationalizedString
    {
        /// <summary>
        /// With Pack=4 the int sits at offset 0 and the BSTR pointer follows at offset 4; the
        /// marshaller allocates and frees the BSTR when converting the string.
        /// </summary>
        public int locale;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string internationalizedStr;
    }

    /// <summary>
    /// Six 2-byte fields give a 12-byte struct with no padding; reordering or widening any field
    /// shifts every later offset.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 2)]
    public struct MxAttributeHandle
    {
        public short primitiveId;
        public short attributeId;
        public short propertyId;
        public ushort signature;
        public short index1;
    }

    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 2)]
    public struct MxAutomationObjectHandle
    {
        /// <summary>
        /// Pack=2 puts one padding byte after galaxy, so platform lands at offset 2, engine at 4,
        /// object at 6 and signature at 8, for 10 bytes rather than 9.
        /// </summary>
        public byte galaxy;
        public ushort platform;
        public ushort engine;
        /// <summary>
        /// The @ only escapes the C# keyword; the field's name is object.
        /// </summary>
        public ushort @object;
        public ushort signature;
    }

    /// <summary>The folders of a platform in which a file's version is looked up.</summary>
    public enum MxFileLocationEnum
    {
        /// <summary>
        /// The implicit values are 0 and 1 and are passed to COM as a 32-bit integer, so any new
        /// members must keep these two numbers unchanged.
        /// </summary>
        MxInstallFolder,
        MxSystemFolder
    }

    /// <summary>The base of IVersionInformation2; no member of it is called here.</summary>
    [System.Runtime.InteropServices.Guid("E87A8951-FF08-486E-96C7-1D94D80FFEC5")]
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface IVersionInformation
    {
    }

    /// <summary>
    /// Its slots follow the three IUnknown methods in declared order, because the empty base adds
    /// none; inserting or reordering a method here makes calls reach the wrong unmanaged entry.
    /// </summary>
    [System.Runtime.InteropServices.Guid("B6EEB7BF-AE82-4373-A715-32ADF63E7076")]
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface IVersionInformation2 : IVersionInformation
    {
        /// <summary>
        /// The returned BSTR is copied into a managed string and then freed by the marshaller.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string GetProductInternalName();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string GetComponentInternalName();

        /// <summary>
        /// Without PreserveSig, a failing HRESULT is raised as an exception, and the int is the
        /// method's out value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetMasterBuildNumber();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetMasterBuildComponentVersion();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetMaintenanceBuildNumber();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetMaintenanceBuildComponentVersion();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetBuildNumsAndComponentVers(out int masterBuildNumber, out int masterBuildComponentVersion, out int maintenanceBuildNumber, out int maintenanceBuildComponentVersion);

        /// <summary>
        /// fileName is passed as a null-terminated UTF-16 string, and the four build values come
        /// back through out parameters.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetFileVersionNumbers([System.Runtime.InteropServices.In()] int platformId, [System.Runtime.InteropServices.In()] MxFileLocationEnum fileLocation, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] [System.Runtime.InteropServices.In()] string fileName, out int masterBuildNumber, out int masterBuildComponentVersion, out int maintenanceBuildNumber, out int maintenanceBuildComponentVersion);

        /// <summary>
        /// Each out array arrives as a SafeArray of 32-bit integers and is converted to int[];
        /// lVersionCount is returned separately from the lengths of those arrays.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetAllFileVersionNumbers([System.Runtime.InteropServices.In()] int platformId, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] [System.Runtime.InteropServices.In()] string fileName, out int lVersionCount, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SafeArray, SafeArraySubType=System.Runtime.InteropServices.VarEnum.VT_I4)] out int[] ppMasterBuildNumber, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SafeArray, SafeArraySubType=System.Runtime.InteropServices.VarEnum.VT_I4)] out int[] ppMasterBuildComponentVersion, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SafeArray, SafeArraySubType=System.Runtime.InteropServices.VarEnum.VT_I4)] out int[] ppMaintenanceBuildNumber, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SafeArray, SafeArraySubType=System.Runtime.InteropServices.VarEnum.VT_I4)] out int[] ppMaintenanceBuildComponentVersion);
    }
}
