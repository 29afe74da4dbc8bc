// The start as a new user runs it: the console host reading commands, two runs sharing the PlayerPrefs file.
using System;
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test runs Program.Main as a console session, feeding it command lines and reading what
    /// it prints.
    /// </summary>
    public class StartTests : GameTest
    {
        // Each test runs the start in a fresh working folder, as a new user would.
        readonly string cwd = Environment.CurrentDirectory;
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own temporary working
        /// folder, and the runs inside one test share it.
        /// </summary>
        public StartTests() => Environment.CurrentDirectory = Directory.CreateTempSubdirectory().FullName;
        /// <summary>
        /// The working folder is restored before base.Dispose runs.
        /// </summary>
        public override void Dispose() { Environment.CurrentDirectory = cwd; base.Dispose(); }

        [Fact]
        public void AFirstRunGoesToTheTutorialAndALaterRunCompletesALevelByCommands()
        {
            // The first run must stop in the tutorial, shown by its mission text and the 100,000
            // starting dollars.
            string first = Run("wait 2", "show", "click GameManager.OnBtnClick 4", "wait 1", "show", "quit");
            Assert.Contains("Mission: 1       Destroy  | 3 enemy checkposts  | 5 Enemy Tanks.", first);
            Assert.Contains("TotalDollorsMainMenuTxt: 100,000", first);

            string later = Run("wait 2",
                "click MainMenuManagerNew.OnBtnClick 9", "click MainMenuManagerNew.OnBtnClick 500",
                "click MainMenuManagerNew.OnBtnClick 601", "click MainMenuManagerNew.OnBtnClick 22",
                "click MainMenuManagerNew.OnBtnClick 32", "click MainMenuManagerNew.OnBtnClick 16", "wait 1",
                "click GameManager.OnBtnClick 11", "click GameManager.IsForward 1", "wait 1", "click GameManager.IsForward 0",
                "click GameManager.OnBtnClick 7", "wait 12", "click GameManager.OnBtnClick 8", "show",
                "click GameManager.OnBtnClick 19", "wait 3", "show", "quit");
            Assert.Contains("destroyRewardTxt: 400", later);
            Assert.Contains("Label: Mission done: tap to finish", later);
            Assert.Contains("[GameCompletePanel]", later);
            Assert.Contains("RewardGoldTxt: +10000", later);
            // The level reward is parsed from the printed line up to its newline. The total on the
            // completion panel must equal 100000 plus that reward.
            int total = int.Parse(later.Split("TotalLevelRewardCompleteTxt: ")[1].Split('\n')[0]);
            Assert.Contains("TotalDollorGameCmpltTxt: " + (100000 + total), later);
            // Clearing level one raises "unlockLevels" to 2.
            Assert.Equal(2, PlayerPrefs.GetInt("unlockLevels"));
        }

        [Fact]
        public void TheStartPressesOnlyWhatAPlayerCanAndShowsWhatTheGameShows()
        {
            // A first run through the tutorial comes first, so the second run starts in the menu.
            Run("wait 2", "click GameManager.OnBtnClick 4", "wait 1", "quit");
            string run = Run("wait 2", "click MainMenuManagerNew.OnBtnClick abc", "click MainMenuManagerNew.OnBtnClick 9",
                "click MainMenuManagerNew.OnBtnClick 501", "click MainMenuManagerNew.OnBtnClick 500", "click MainMenuManagerNew.OnBtnClick 601",
                "click MainMenuManagerNew.OnBtnClick 32", "click MainMenuManagerNew.OnBtnClick 11", "click MainMenuManagerNew.OnBtnClick 16", "wait 1",
                "click GameManager.OnBtnClick 11", "click GameManager.OnBtnClick 19", "wait 1.5", "pause", "click GameManager.OnBtnClick 15",
                "slide UpDownSlider 7.5", "show", "click GameManager.OnBtnClick 16", "video Skipped", "click GameManager.OnBtnClick 4",
                "click MainMenuManagerNew.OnBtnClick 9", "show", "quit");
            // Malformed and refused commands must each leave a line in the output without ending
            // the run: "abc" fails to parse, and the locked episode, the locked arrow and the
            // hidden button are refused.
            Assert.Contains("error: FormatException: ", run);
            Assert.Contains("Label: EPISODE 2 locked", run);
            Assert.Contains("refused: Episode2 is locked", run);
            Assert.Contains("refused: HeliNextBtn is locked", run);
            Assert.Contains("refused: GameCompleteButton is hidden", run);
            Assert.Contains("[SettingPanel]\n  Label: Settings\n  UpDownSlider: 7.5\n", run);
            Assert.Contains("[MiniMap]\n  MapArrow: turn 0\n  Mi-24 Marker: 0, 0\n  WatchTower Marker: -2, 33\n", run);
            Assert.Contains("[OnGUI]\n  FPS: 30\n", run);
            // The slider value and the video result set by commands are read back from PlayerPrefs
            // and Advertisement. The level is left unfinished, so the career best stays 0.
            Assert.Equal(7.5f, PlayerPrefs.GetFloat("udsens"));
            Assert.Equal(ShowResult.Skipped, Advertisement.Result);
            Assert.Contains("[EpisodesActPanel] ActPage1", run);
            Assert.Contains("Analytics event: LevelPause: 1", Host.Log);
            Assert.Equal(0, PlayerPrefs.GetInt("CareerHighestInGame"));
        }

        static string Run(params string[] commands)
        {
            // Host.Reset runs before every run, so two runs in one test start from a reset host.
            Host.Reset();
            Host.Echo = false;
            TextWriter stdout = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            // The commands become standard input, one per line, and each list ends with quit.
            Console.SetIn(new StringReader(string.Join("\n", commands)));
            // The finally block restores standard output even if Main throws, so later output is
            // not captured here.
            try { Program.Main(new string[0]); }
            finally { Console.SetOut(stdout); }
            return output.ToString();
        }
    }
}
