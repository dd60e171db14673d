/*
 * Prints, through the file-reading stub of IVersionInformation2, the component's names and
 * four-part version, then one version line per mapped folder holding the named file, then a sample
 * MxAutomationObjectHandle as its marshalled bytes.
 */
using System.Runtime.InteropServices;
using Interop.NmxAdptr;
using Stubs;

string folder = AppContext.BaseDirectory;
IVersionInformation2 information = new VersionInformation(Path.Combine(folder, "Interop.NmxAdptr.dll"), new Dictionary<MxFileLocationEnum, string>
{
    [MxFileLocationEnum.MxInstallFolder] = folder,
    [MxFileLocationEnum.MxSystemFolder] = RuntimeEnvironment.GetRuntimeDirectory(),
});
information.GetBuildNumsAndComponentVers(out int master, out int masterComponent, out int maintenance, out int maintenanceComponent);
Console.WriteLine($"{information.GetProductInternalName()} ({information.GetComponentInternalName()}): {master}.{masterComponent}.{maintenance}.{maintenanceComponent}");

string fileName = args.Length > 0 ? args[0] : "Interop.NmxAdptr.dll";
// The count equals each array's length: one entry per mapped folder where the file exists, and
// zero when none holds it.
information.GetAllFileVersionNumbers(0, fileName, out int count, out int[] masters, out int[] masterComponents, out int[] maintenances, out int[] maintenanceComponents);
Console.WriteLine($"{fileName}: {count} version(s)");
for (int i = 0; i < count; i++)
{
    Console.WriteLine($"  {masters[i]}.{masterComponents[i]}.{maintenances[i]}.{maintenanceComponents[i]}");
}

MxAutomationObjectHandle handle = new() { galaxy = 1, platform = 2, engine = 3, @object = 4, signature = 5 };
byte[] bytes = new byte[Marshal.SizeOf(handle)];
IntPtr native = Marshal.AllocHGlobal(bytes.Length);
Marshal.StructureToPtr(handle, native, false);
Marshal.Copy(native, bytes, 0, bytes.Length);
Marshal.FreeHGlobal(native);
// Each two-byte field is written low byte first on a little-endian machine, so this prints
// 01-00-02-00-03-00-04-00-05-00.
Console.WriteLine($"MxAutomationObjectHandle as marshalled: {BitConverter.ToString(bytes)}");
