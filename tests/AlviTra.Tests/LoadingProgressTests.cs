using Shared.GameStateMachine;
using Xunit;

namespace AlviTra.Tests
{
    public class LoadingProgressTests
    {
        // The loading bar reads the root: each state reports 0..100 of its own range, nested ranges
        // map into their parent's, and a null manager (Syrovio.LoadContent passes one) is ignored.
        [Fact]
        public void NestedRangesReportIntoTheRootAndNullIsIgnored()
        {
            NestedLoadingProgressMgr root = new NestedLoadingProgressMgr();
            ILoadingProgressMgr menu = NestedLoadingProgressMgr.StartRange(root, 45f, 100f);
            Assert.Equal(45f, root.FinishPercentage, 3);

            ILoadingProgressMgr enemies = NestedLoadingProgressMgr.StartRange(menu, 50f, 100f);
            NestedLoadingProgressMgr.ReportPercentage(enemies, 40f);
            Assert.Equal(70f, menu.FinishPercentage, 3);
            Assert.Equal(45f + 0.55f * 70f, root.FinishPercentage, 3);

            NestedLoadingProgressMgr.ReportPercentage(menu, 100f);
            Assert.Equal(100f, root.FinishPercentage, 3);

            Assert.Null(NestedLoadingProgressMgr.StartRange(null, 0f, 50f));
            NestedLoadingProgressMgr.ReportPercentage(null, 50f);
        }
    }
}
