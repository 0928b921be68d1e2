/*
 * Sets twelve static server settings, reads each one back and then restores them. Recorder and
 * Copier both have a Sign, and giving them different values shows they are kept separately. The
 * Global collection keeps this test from running alongside LocalServiceTests, which depend on the
 * database path.
 */
using Xunit;
using Info = System.SystemData_.ServerInfo;

namespace CALTAVIA.Tests.Utility;

[Collection("Global")]
public class SystemDataTests
{
    [Fact]
    public void EverySettingSetIsReadBack_AndSameNamedSettingsKeepTheirOwnValues()
    {
        // The old values are saved first and restored in the finally block by tuple
        // deconstruction, so later tests in the collection see them even if an assertion fails.
        var was = (Info.Database.Master_Local_Base_Biz, Info.Database.Master, Info.Cache.Master, Info.SystemStatus, Info.EnableServerMaintain,
            Info.Session.Time, Info.Queue.Bind.Recorder.Sign, Info.Queue.Bind.Copier.Sign, Info.ResourceServer.Action.Save,
            Info.AuthServer.Action.LoginMember, Info.Job.Local.RunTime.AccountLogin_Interval, Info.DEV.SpecialMTAccountList);
        try
        {
            Info.Database.Master_Local_Base_Biz = "Data Source=biz.db";
            Info.Database.Master = "db";
            Info.Cache.Master = "cache";
            Info.SystemStatus = System.SystemData_.SysStatus.BeClosing;
            Info.EnableServerMaintain = true;
            Info.Session.Time = 30;
            Info.Queue.Bind.Recorder.Sign = "rec";
            Info.Queue.Bind.Copier.Sign = "cop";
            Info.ResourceServer.Action.Save = "save";
            Info.AuthServer.Action.LoginMember = "login";
            Info.Job.Local.RunTime.AccountLogin_Interval = 15;
            Info.DEV.SpecialMTAccountList = new[] { "1001" };

            Assert.Equal(("Data Source=biz.db", "db", "cache", System.SystemData_.SysStatus.BeClosing, true, 30, "rec", "cop", "save", "login", 15),
                (Info.Database.Master_Local_Base_Biz, Info.Database.Master, Info.Cache.Master, Info.SystemStatus, Info.EnableServerMaintain,
                 Info.Session.Time, Info.Queue.Bind.Recorder.Sign, Info.Queue.Bind.Copier.Sign, Info.ResourceServer.Action.Save,
                 Info.AuthServer.Action.LoginMember, Info.Job.Local.RunTime.AccountLogin_Interval));
            // The array is checked apart from the tuple because tuple equality would compare it by
            // reference rather than by its items.
            Assert.Equal(new[] { "1001" }, Info.DEV.SpecialMTAccountList);
        }
        finally
        {
            (Info.Database.Master_Local_Base_Biz, Info.Database.Master, Info.Cache.Master, Info.SystemStatus, Info.EnableServerMaintain,
             Info.Session.Time, Info.Queue.Bind.Recorder.Sign, Info.Queue.Bind.Copier.Sign, Info.ResourceServer.Action.Save,
             Info.AuthServer.Action.LoginMember, Info.Job.Local.RunTime.AccountLogin_Interval, Info.DEV.SpecialMTAccountList) = was;
        }
    }
}
