using System.IO;
using CALTAVIA.Servicer;
using Info = System.SystemData_.ServerInfo;

namespace CALTAVIA.Tests.Center;

/// <summary>
/// A temporary local database file with the program's schema; classes using it sit in
/// [Collection("Global")] and point Master_Local_Base_Biz at Path in their constructor.
/// </summary>
public sealed class CenterDbFixture : IDisposable
{
    public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), $"caltavia-center-{Guid.NewGuid():N}.db");

    public CenterDbFixture()
    {
        Info.Database.Master_Local_Base_Biz = Path;
        LocalService.EnsureSchema();
    }

    public void Dispose()
    {
        new LocalService().Close();
        File.Delete(Path);
    }
}
