/*
 * Checks that DosCommandOutput.Execute returns a command's output and that a command running past
 * the waiting limit does not keep the caller waiting.
 */
using System;
using Xunit;

namespace seltetor.tests
{
    public class DosCommandOutputTests
    {
        [Fact]
        public void ACommandGivesItsOutputAndOnePastTheWaitingTimeDoesNotHoldTheCaller()
        {
            Assert.Equal("hi\n", DosCommandOutput.Execute("echo", "hi"));
            DateTime start = DateTime.Now;
            // The sleep runs 5 seconds, but with a limit of 300 the call must return within 3
            // seconds.
            DosCommandOutput.Execute("sleep", "5", 300);
            Assert.True(DateTime.Now - start < TimeSpan.FromSeconds(3));
        }
    }
}
