/*
 * Tests the file-reading stub of IVersionInformation2 against real assemblies. The test assembly
 * serves as the component, and two fresh temporary folders, mapped as install and system folders,
 * each get a Both.dll copied from a different assembly, so the copies report different versions.
 * xUnit builds a new instance per test, so each test has its own folders, which Dispose deletes.
 */
using Interop.NmxAdptr;
using Stubs;
using Xunit;
using static Interop.NmxAdptr.MxFileLocationEnum;

public class VersionInformationTests : IDisposable
{
    private readonly string install = Directory.CreateTempSubdirectory().FullName;
    private readonly string system = Directory.CreateTempSubdirectory().FullName;
    private readonly IVersionInformation2 information;

    public VersionInformationTests()
    {
        string tests = typeof(VersionInformationTests).Assembly.Location;
        File.Copy(tests, Path.Combine(install, "Both.dll"));
        File.Copy(typeof(MxAttributeHandle).Assembly.Location, Path.Combine(system, "Both.dll"));
        information = new VersionInformation(tests, new Dictionary<MxFileLocationEnum, string> { [MxInstallFolder] = install, [MxSystemFolder] = system });
    }

    public void Dispose()
    {
        Directory.Delete(install, true);
        Directory.Delete(system, true);
    }

    [Fact]
    public void ComponentNamesAndNumbersComeFromTheComponentFile()
    {
        // Names and all four parts come from the component file alone, not from the folder map.
        Assert.Equal(("Interop.NmxAdptr.Tests", "Interop.NmxAdptr.Tests.exe", 2, 3, 4, 5), (information.GetProductInternalName(), information.GetComponentInternalName(), information.GetMasterBuildNumber(), information.GetMasterBuildComponentVersion(), information.GetMaintenanceBuildNumber(), information.GetMaintenanceBuildComponentVersion()));
        information.GetBuildNumsAndComponentVers(out int master, out int masterComponent, out int maintenance, out int maintenanceComponent);
        Assert.Equal((2, 3, 4, 5), (master, masterComponent, maintenance, maintenanceComponent));
    }

    private (int, int, int, int) FileVersion(MxFileLocationEnum location, string fileName)
    {
        information.GetFileVersionNumbers(0, location, fileName, out int master, out int masterComponent, out int maintenance, out int maintenanceComponent);
        return (master, masterComponent, maintenance, maintenanceComponent);
    }

    [Fact]
    public void FileVersionNumbersComeFromTheFolderOfTheLocation()
    {
        Assert.Equal((2, 3, 4, 5), FileVersion(MxInstallFolder, "Both.dll"));
        Assert.Equal((1, 0, 0, 0), FileVersion(MxSystemFolder, "Both.dll"));
        // GetVersionInfo throws FileNotFoundException for an absent file, and the stub lets it
        // propagate.
        Assert.Throws<FileNotFoundException>(() => FileVersion(MxInstallFolder, "Missing.dll"));
    }

    [Fact]
    public void AllFileVersionNumbersListEachFolderThatHoldsTheFile()
    {
        information.GetAllFileVersionNumbers(0, "Both.dll", out int count, out int[] master, out int[] masterComponent, out int[] maintenance, out int[] maintenanceComponent);
        Assert.Equal(2, count);
        // Entries follow MxFileLocationEnum order, which this expects to put install before
        // system: master parts 2 then 1.
        Assert.Equal(new[] { new[] { 2, 1 }, new[] { 3, 0 }, new[] { 4, 0 }, new[] { 5, 0 } }, new[] { master, masterComponent, maintenance, maintenanceComponent });
        // With the install copy gone, only the system copy counts.
        File.Delete(Path.Combine(install, "Both.dll"));
        information.GetAllFileVersionNumbers(0, "Both.dll", out count, out master, out _, out _, out _);
        Assert.Equal((1, 1), (count, master[0]));
        // A file in no folder gives count 0 and four empty arrays, not nulls.
        information.GetAllFileVersionNumbers(0, "Missing.dll", out count, out master, out masterComponent, out maintenance, out maintenanceComponent);
        Assert.Equal(0, count);
        Assert.All(new[] { master, masterComponent, maintenance, maintenanceComponent }, Assert.Empty);
    }
}
