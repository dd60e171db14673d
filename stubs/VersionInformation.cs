// A stand-in for the host's version-information object: it serves this machine alone (platformId is
// not read) and reads the versions of real files here.
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Interop.NmxAdptr;

namespace Stubs
{
    public class VersionInformation(string componentFile, IDictionary<MxFileLocationEnum, string> folders) : IVersionInformation2
    {
        private FileVersionInfo Component => FileVersionInfo.GetVersionInfo(componentFile);

        public string GetProductInternalName() => Component.ProductName;

        public string GetComponentInternalName() => Component.InternalName;

        public int GetMasterBuildNumber() => Component.FileMajorPart;

        public int GetMasterBuildComponentVersion() => Component.FileMinorPart;

        public int GetMaintenanceBuildNumber() => Component.FileBuildPart;

        public int GetMaintenanceBuildComponentVersion() => Component.FilePrivatePart;

        public void GetBuildNumsAndComponentVers(out int masterBuildNumber, out int masterBuildComponentVersion, out int maintenanceBuildNumber, out int maintenanceBuildComponentVersion)
            => Read(componentFile, out masterBuildNumber, out masterBuildComponentVersion, out maintenanceBuildNumber, out maintenanceBuildComponentVersion);

        public void GetFileVersionNumbers(int platformId, MxFileLocationEnum fileLocation, string fileName, out int masterBuildNumber, out int masterBuildComponentVersion, out int maintenanceBuildNumber, out int maintenanceBuildComponentVersion)
            => Read(Path.Combine(folders[fileLocation], fileName), out masterBuildNumber, out masterBuildComponentVersion, out maintenanceBuildNumber, out maintenanceBuildComponentVersion);

        public void GetAllFileVersionNumbers(int platformId, string fileName, out int lVersionCount, out int[] ppMasterBuildNumber, out int[] ppMasterBuildComponentVersion, out int[] ppMaintenanceBuildNumber, out int[] ppMaintenanceBuildComponentVersion)
        {
            FileVersionInfo[] found = System.Enum.GetValues<MxFileLocationEnum>().Select(location => Path.Combine(folders[location], fileName)).Where(File.Exists).Select(FileVersionInfo.GetVersionInfo).ToArray();
            lVersionCount = found.Length;
            ppMasterBuildNumber = found.Select(version => version.FileMajorPart).ToArray();
            ppMasterBuildComponentVersion = found.Select(version => version.FileMinorPart).ToArray();
            ppMaintenanceBuildNumber = found.Select(version => version.FileBuildPart).ToArray();
            ppMaintenanceBuildComponentVersion = found.Select(version => version.FilePrivatePart).ToArray();
        }

        private static void Read(string path, out int major, out int minor, out int build, out int privatePart)
        {
            FileVersionInfo version = FileVersionInfo.GetVersionInfo(path);
            major = version.FileMajorPart;
            minor = version.FileMinorPart;
            build = version.FileBuildPart;
            privatePart = version.FilePrivatePart;
        }
    }
}
