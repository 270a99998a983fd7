using System.Linq;
using GameStateManagement;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static Blobs.Tests.GameDriver;

namespace Blobs.Tests
{
    /// <summary>
    /// The program started through its own Main and driven by keys and touches.
    /// </summary>
    public class MenuTests
    {
        /// <summary>From the press-start screen to the touch main menu, as every test starts.</summary>
        internal static TouchMainMenuScreen MainMenu()
        {
            if (!(Top is TouchMainMenuScreen))
            {
                WaitFor<PressStartScreen>();
                Frames(60);
                Press(Keys.Enter);
            }
            return WaitFor<TouchMainMenuScreen>();
        }

        [Fact]
        public void StartShowsTitleThenEnterOpensTheMainMenu()
        {
            Assert.NotNull(Game);
            MainMenu();
            Assert.Equal(new[] { typeof(BackgroundScreen), typeof(TitleScreen), typeof(TouchMainMenuScreen) },
                Screens.Select(s => s.GetType()).ToArray());
        }
    }
}
