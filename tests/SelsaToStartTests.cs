/*
 * Checks that constructing frmMain registers that window with the MainManager singleton, read
 * through its non-public static Instance property by reflection, and leaves its AdminConfig
 * loaded.
 */
using System.Reflection;
using SelsaTo;
using Xunit;

namespace Tests
{
    public class SelsaToStartTests
    {
        [Fact]
        public void MainWindowBindsItselfToMainManager()
        {
            using (var main = new frmMain())
            {
                var manager = (MainManager)typeof(MainManager)
                    .GetProperty("Instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null, null);
                Assert.Same(main, manager.FrmMain);
                Assert.NotNull(manager.AdminConfig);
            }
        }
    }
}
