/*
 * Starts a game and, pressing nothing, waits up to 15 seconds for menuMusic, then for a later
 * Press Start screen.
 */
using Xunit;

namespace BingoParty.Tests
{
    public class StartTests
    {
        [Fact]
        public void TitleAndVideoLeadToPressStartWithTheMenuMusic()
        {
            using (Play play = new Play())
            {
                play.WaitFor("sound: menuMusic", 15);
                play.WaitFor("screen: Press Start", 15);
            }
        }
    }
}
