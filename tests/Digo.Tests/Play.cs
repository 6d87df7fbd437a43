using System.Diagnostics;
using System.IO;
using Digo.Example;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

// The engine stand-in and DigoLife are static: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Digo.Tests
{
    // Plays the game through the example's host, from a new game, with the stand-ins as they ship
    public static class Play
    {
        public static Host NewGame(int levelNumber = 0)
        {
            PlayerPrefs.DeleteAll();
            Advertisement.Ready = true;
            Advertisement.Result = ShowResult.Finished;
            // Purchases fail unless a test turns paying on.
            Store.AnswerPaidForTest(false);
            DigoLife.ResetGame();
            DigoLife.UserState.LevelNumber = levelNumber;
            // The level is set after the reset and then saved, so the stored value matches the
            // chosen level.
            DigoLife.SaveGame();
            DigoLife.SetLanguage(GameLanguages.Russian);
            DigoLife.SetSound(true);
            return new Host();
        }

        // Runs the commands; gives back what the last one printed
        public static string Run(this Host host, params string[] lines)
        {
            string printed = "";
            // With no commands the result is empty.
            foreach (string line in lines) { printed = host.Run(line); }
            return printed;
        }

        // The first level from the map, its intro over, the hero running right
        public static Host InLevel(int levelNumber = 0)
        {
            Host host = NewGame(levelNumber);
            // The wait has to outlast the level intro.
            host.Run("click MainController.GoToMap", "click MapController.PlayLevel", "wait 1.7");
            return host;
        }

        // A new start of the example program in the given folder
        public static string Start(string folder, string input)
        {
            Directory.CreateDirectory(folder);
            ProcessStartInfo info = new ProcessStartInfo("dotnet", typeof(Host).Assembly.Location)
            {
                WorkingDirectory = folder,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using (Process process = Process.Start(info))
            {
                process.StandardInput.Write(input);
                // Closing input before reading lets the program see the end of its commands and
                // exit.
                process.StandardInput.Close();
                // Output is read to the end before waiting, so a full output buffer cannot block
                // the child while the test waits on it.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }
}
