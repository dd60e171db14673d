/*
 * Checks the native layout the marshaller gives the interop structs (size, field offsets and byte
 * order) by writing values to unmanaged memory and reading the bytes or fields back.
 */
using System.Runtime.InteropServices;
using Interop.NmxAdptr;
using Xunit;

public class StructLayoutTests
{
    /// <summary>
    /// Copies a struct's native form into an array sized by Marshal.SizeOf, freeing the unmanaged
    /// buffer before returning.
    /// </summary>
    private static byte[] Marshalled<T>(T value) where T : struct
    {
        byte[] bytes = new byte[Marshal.SizeOf<T>()];
        IntPtr native = Marshal.AllocHGlobal(bytes.Length);
        Marshal.StructureToPtr(value, native, false);
        Marshal.Copy(native, bytes, 0, bytes.Length);
        Marshal.FreeHGlobal(native);
        return bytes;
    }

    [Fact]
    public void InternationalizedStringHoldsLocaleThenBstr()
    {
        IntPtr native = Marshal.AllocHGlobal(Marshal.SizeOf<InternationalizedString>());
        Marshal.StructureToPtr(new InternationalizedString { locale = 1031, internationalizedStr = "Grüße" }, native, false);
        InternationalizedString back = Marshal.PtrToStructure<InternationalizedString>(native);
        // The struct is a four-byte locale followed by a pointer-sized BSTR, so its size is 8 on
        // 32-bit and 12 on 64-bit, and the string pointer sits at offset 4.
        Assert.Equal((4 + IntPtr.Size, 1031, "Grüße", 1031, "Grüße"), (Marshal.SizeOf<InternationalizedString>(), Marshal.ReadInt32(native), Marshal.PtrToStringBSTR(Marshal.ReadIntPtr(native, 4)), back.locale, back.internationalizedStr));
        // This frees the BSTR that StructureToPtr allocated, which FreeHGlobal alone would leak.
        Marshal.DestroyStructure<InternationalizedString>(native);
        Marshal.FreeHGlobal(native);
    }

    [Fact]
    public void MxAttributeHandleHoldsFiveTwoByteFieldsInTenBytes()
    {
        Assert.Equal(new byte[] { 1, 0, 2, 0, 3, 0, 4, 0x80, 5, 0 }, Marshalled(new MxAttributeHandle { primitiveId = 1, attributeId = 2, propertyId = 3, signature = 0x8004, index1 = 5 }));
    }

    [Fact]
    public void MxAutomationObjectHandlePutsPlatformAtOffsetTwo()
    {
        Assert.Equal(new byte[] { 9, 0, 2, 1, 3, 0, 4, 0, 5, 0x80 }, Marshalled(new MxAutomationObjectHandle { galaxy = 9, platform = 0x0102, engine = 3, @object = 4, signature = 0x8005 }));
    }
}
