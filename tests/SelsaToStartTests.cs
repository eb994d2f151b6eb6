using System.Reflection;
using SelsaTo;
using Xunit;

namespace Tests
{
    public class SelsaToStartTests
    {
        [Fact]
        public void MainWindowBindsItselfAndItsScreensToMainManager()
        {
            using (var main = new frmMain())
            {
                var manager = (MainManager)typeof(MainManager)
                    .GetProperty("Instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null, null);
                Assert.Same(main, manager.FrmMain);
                Assert.NotNull(manager.AdminConfig);
                Assert.NotNull(main.FrmMainOrder);
                Assert.NotNull(main.FrmMainCustomer.FrmOrderList);
                Assert.NotNull(main.FrmMainCustomer.FrmEventMemoList);
                Assert.NotNull(main.FrmHoleTable);
                Assert.NotNull(main.FrmOrderMain);
                Assert.NotNull(main.FrmAgencyCostList);
                Assert.NotNull(main.FormCostArea);
                Assert.NotNull(main.FrmShopCostList);
            }
        }
    }
}
