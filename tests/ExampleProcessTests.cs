/*
 * Starts the built Example.dll under dotnet as a separate process with a fresh temp data folder,
 * types scripted console commands into it, and checks both the lines it prints and the XML files
 * it leaves in that folder. Play sends all the commands, then closes standard input so the program
 * sees the end of its input, and only after that collects the output.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Tests
{
    public class ExampleProcessTests
    {
        private static string Play(string dataFolder, string commands)
        {
            var start = new ProcessStartInfo("dotnet", new[] { Path.Combine(AppContext.BaseDirectory, "Example.dll"), dataFolder })
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using (var process = Process.Start(start))
            {
                process.StandardInput.Write(commands);
                process.StandardInput.Close();
                // Output is read to the end before WaitForExit, so a full output pipe cannot stall
                // the child while the test waits for it to exit.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void FreshDataFolderGetsStartSettingsAndTenLevelsAndContinueAndExitWork()
        {
            string data = Directory.CreateTempSubdirectory("game-example").FullName;
            string output = Play(data, "click MainMenu OptionsButtonClick\nframes 1\nclick MainMenu StartButtonClick\nframes 1\n" +
                "click MainMenu ContinueButtonClick\nshow Player\nload main_menu_scene\nclick MainMenu ExitButtonClick\nframes 5\n");
            Assert.Contains("scene: level_1", output);
            Assert.Contains("Player: active True, position (0.00, 0.00, 0.00)", output);
            Assert.EndsWith("scene: main_menu_scene\nquit\n", output);
            var configs = XElement.Load(Path.Combine(data, "configs.xml"));
            // A fresh folder gets the start settings, in element order: both volumes at 6 and the
            // resolution R640X400.
            Assert.Equal(new[] { "6", "6", "R640X400" }, configs.Elements().Select(e => e.Value));
            var states = XElement.Load(Path.Combine(data, "levels.xml")).Descendants("OpenState").Select(e => e.Value).ToList();
            // Ten levels are written, and only the first is open.
            Assert.Equal(new[] { "Opened" }.Concat(Enumerable.Repeat("Closed", 9)), states);
        }

        [Fact]
        public void ConfigsAreReadWhenPresentAndUnreadableOnesLeaveTheStartValuesInUse()
        {
            string commands = "click MainMenu OptionsButtonClick\nframes 1\nshow SoundValue\nshow MusicValue\nshow ResolutionValue\n";
            string data = Directory.CreateTempSubdirectory("game-example").FullName;
            File.WriteAllText(Path.Combine(data, "configs.xml"),
                "<GameSettingsModel><SoundsVolume>2</SoundsVolume><MusicVolume>3</MusicVolume><Resolution>R800X600</Resolution></GameSettingsModel>");
            string output = Play(data, commands);
            // A volume shows as one dot per step, padded to eight characters, so 2 gives two dots
            // followed by six spaces.
            Assert.Contains("text=\"..      \"", output);
            Assert.Contains("text=\"...     \"", output);
            Assert.Contains("text=\"800X600\"", output);
            File.WriteAllText(Path.Combine(data, "configs.xml"), "not xml");
            output = Play(data, commands);
            Assert.Contains("Error loading", output);
            // Splitting gives one more piece than there are matches, so 2 means both volumes fall
            // back to 6, shown as six dots.
            Assert.Equal(2, output.Split("text=\"......  \"").Length - 1);
            Assert.Contains("text=\"640X400\"", output);
        }
    }
}
