// Job 1: the start.
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstRunReachesWelcomeAndAsksForPermissions()
        {
            ProgramRun run = ProgramRun.Start("wait 3", "screen");
            Assert.Contains("== scene Welcome ==", run.LastScreen);
            Assert.Contains("popups: Permission", run.LastScreen);
        }
    }
}
