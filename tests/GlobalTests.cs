/*
 * Helper.Global's save and load rules are tested against the real files under /Documents. Most
 * tests set values, save them, overwrite them in memory, load again and compare. All tests share
 * Global's static state and the same files, so parallel test running is switched off below. One
 * test writes unusable files and checks through /proc/self/fd that the process keeps no handle on
 * them, then puts the earlier files back and reloads.
 */
using System.IO;
using System.Linq;
using Helper;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Blobs.Tests
{
    /// <summary>
    /// The save and load rules of Helper.Global: each file written to /Documents is read back.
    /// </summary>
    public class GlobalTests
    {
        public GlobalTests()
        {
            // Saves write straight into /Documents, which must exist first; CreateDirectory does
            // nothing when it is already there.
            Directory.CreateDirectory("/Documents");
        }

        [Fact]
        public void OptionsRoundTripThroughSettingsFile()
        {
            SoundPlayer.LoadSounds(new ContentManager(new GameServiceContainer(), "Content"));
            SoundPlayer.PlayMenuMusic();
            SoundPlayer.SetSFXVolume(0.3f);
            SoundPlayer.SetMusicVolume(0.8f);
            // The volumes are saved and then changed in memory, so the checks below pass only if
            // the load reads them back from the file.
            Global.SaveOptions();

            SoundPlayer.SetSFXVolume(1f);
            SoundPlayer.SetMusicVolume(0f);
            Global.LoadOptions();

            Assert.Equal(0.3f, SoundPlayer.GetSFXVolume(), 3);
            Assert.Equal(0.8f, SoundPlayer.GetMusicVolume(), 3);
        }

        [Fact]
        public void UserRoundTripKeepsNameScoresAndSentFlags()
        {
            // The name comes back cut to its first 16 characters, "an-overly-long-p".
            Global.UserName = "an-overly-long-player-name";
            Global.SurvivalBlitzHardHighScore = 4321;
            Global.SurvivalBlitzHardHighScoreSent = true;
            Global.ArcadeEasyHighScore = 12;
            Global.ArcadeEasyHighScoreSent = false;
            Global.SaveUser();

            Global.UserName = "";
            Global.SurvivalBlitzHardHighScore = 0;
            Global.SurvivalBlitzHardHighScoreSent = false;
            Global.ArcadeEasyHighScore = 0;
            // Each value is set to something other than what was saved, so a load that left a
            // field untouched would fail its check.
            Global.ArcadeEasyHighScoreSent = true;
            Global.LoadUser();

            Assert.Equal("an-overly-long-p", Global.UserName);
            Assert.Equal(4321, Global.SurvivalBlitzHardHighScore);
            Assert.True(Global.SurvivalBlitzHardHighScoreSent);
            Assert.Equal(12, Global.ArcadeEasyHighScore);
            Assert.False(Global.ArcadeEasyHighScoreSent);
            Assert.True(Global.SignedIn());
        }

        [Fact]
        public void TablesKeepTheirTopTenAcrossSaveAndLoad()
        {
            Global.ResetScores();
            // Twelve scores from 100 to 1200 go into one table; only the ten highest survive, so
            // the table runs from p12's 1200 down to 300.
            for (int i = 1; i <= 12; i++)
                Global.AddNewScore(i * 100, Global.BlitzMediumGameID, "p" + i);
            // A score in another mode shows that the tables stay apart: survivalEasy holds one
            // entry and arcadeEasy none.
            Global.AddNewScore(50, Global.SurvivalEasyGameID, "s");
            Global.SaveHighScores();

            Global.ResetScores();
            Global.LoadHighScores();

            Assert.Equal(10, Global.blitzMediumScores.Count);
            Assert.Equal(1200, Global.blitzMediumScores[0].score);
            Assert.Equal(300, Global.blitzMediumScores[9].score);
            Assert.Equal("p12", Global.blitzMediumScores[0].name);
            Assert.Single(Global.survivalEasyScores);
            Assert.Empty(Global.arcadeEasyScores);
        }

        [Fact]
        public void AddNewScoreKeepsDescendingOrderWithTiesFirst()
        {
            Global.ResetScores();
            // AddNewScore returns the index the score took. 200 into an empty table lands at 0,
            // and 300 goes above it at 0. A second 200 lands at 1, ahead of the earlier 200.
            Assert.Equal(0, Global.AddNewScore(200, Global.ArcadeHardGameID, "first"));
            Assert.Equal(0, Global.AddNewScore(300, Global.ArcadeHardGameID, "top"));
            Assert.Equal(1, Global.AddNewScore(200, Global.ArcadeHardGameID, "tie"));

            Assert.Equal(new[] { "top", "tie", "first" }, Global.arcadeHardScores.ConvertAll(s => s.name).ToArray());
            Assert.All(Global.arcadeHardScores, s => Assert.Equal(Global.ArcadeHardGameID, s.mode));
        }

        [Fact]
        public void AFileThatFailsToLoadIsClosed()
        {
            // Each file holds content the loader cannot use, such as a word for a volume or a
            // Score without a name, so each load fails partway through.
            var files = new[] { ("/Documents/Settings.bin", "<Settings><Music Vol=\"loud\"/></Settings>"),
                                ("/Documents/User.bin", "<User><ArcadeEasyHighScore Score=\"5\"/></User>"),
                                ("/Documents/Scores.bin", "<Scores><Score score=\"5\" mode=\"1\"/></Scores>") };
            // Earlier contents are kept as bytes, or null when a file is absent, and put back in
            // the finally block.
            var saved = files.Select(f => File.Exists(f.Item1) ? File.ReadAllBytes(f.Item1) : null).ToArray();
            try
            {
                foreach (var (path, text) in files) File.WriteAllText(path, text);
                Global.LoadOptions();
                Global.LoadUser();
                Global.LoadHighScores();
                // Each entry in /proc/self/fd links to something the process has open, and none
                // may point at the three files.
                var open = new DirectoryInfo("/proc/self/fd").GetFiles().Select(fd => fd.LinkTarget);
                Assert.Empty(open.Intersect(files.Select(f => f.Item1)));
            }
            finally
            {
                for (int i = 0; i < files.Length; i++)
                    if (saved[i] == null) File.Delete(files[i].Item1); else File.WriteAllBytes(files[i].Item1, saved[i]);
                // Reloading the restored files leaves Global as it was for later tests.
                Global.LoadData();
            }
        }
    }
}
