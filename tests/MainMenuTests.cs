/*
 * Checks main_menu_scene by calling its button handlers directly and asserting on active panels,
 * option texts, audio volume, screen size, animator triggers and which scene is loaded afterwards.
 * Menu loads the scene anew for each test, and Options opens the options panel through the main
 * menu and runs a frame before reading its handler.
 */
using Assets.scenes.main_menu_scene.scripts;
using Assets.scenes.main_menu_scene.scripts.LevelsPanel;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MainMenuTests
    {
        private static MainMenuButtons Menu()
        {
            Game.Start("main_menu_scene");
            return Game.Get<MainMenuButtons>("MainMenu");
        }

        private static OptionsMenuButtons Options()
        {
            Menu().OptionsButtonClick();
            Engine.RunFrames(1);
            return Game.Get<OptionsMenuButtons>("OptionsPanel");
        }

        [Fact]
        public void EachButtonShowsItsPanelAndHidesTheOthers()
        {
            var menu = Menu();
            menu.StartButtonClick();
            // Each button leaves exactly its own panel active and hides the other two.
            Assert.Equal(new[] { true, false, false }, new[] { menu.LevelsPanel.activeSelf, menu.OptionsPanel.activeSelf, menu.CreditsPanel.activeSelf });
            menu.OptionsButtonClick();
            Assert.Equal(new[] { false, true, false }, new[] { menu.LevelsPanel.activeSelf, menu.OptionsPanel.activeSelf, menu.CreditsPanel.activeSelf });
            menu.CreditsButtonClick();
            Assert.Equal(new[] { false, false, true }, new[] { menu.LevelsPanel.activeSelf, menu.OptionsPanel.activeSelf, menu.CreditsPanel.activeSelf });
        }

        [Fact]
        public void ContinueLoadsTheLastOpenedLevelOfTheLevelsFile()
        {
            Menu().ContinueButtonClick();
            Assert.NotNull(Game.Find("Player"));
            // With level 1 opened and level 2 closed in levels.xml, Continue is expected to load a
            // level with a Player, and the file still reads as two levels.
            Assert.Equal(2, new LevelsModel().Levels.Count);
        }

        [Fact]
        public void VolumesStepByOneWithinZeroToEightAsABarOfDots()
        {
            var options = Options();
            // Ten steps each way push both volumes past their ends, clamping sound at 0 and music
            // at 8; one step back gives sound 1 and music 7.
            for (int i = 0; i < 10; i++)
            {
                options.SoundDecClick();
                options.MusicIncClick();
            }
            options.SoundIncClick();
            options.MusicDecClick();
            // The text is one dot per step padded with spaces to eight characters, and music step
            // 7 is expected as AudioSource volume 0.7.
            Assert.Equal(".       ", options.SoundValueText.text);
            Assert.Equal("....... ", options.MusicValueText.text);
            Assert.Equal(0.7f, Game.Get<AudioSource>("Music").volume, 3);
            options.MusicIncClick();
            options.MusicIncClick();
            Assert.Equal(8, options.MusicVolume);
        }

        [Fact]
        public void ResolutionStepsThroughTheListWithinItsEnds()
        {
            var options = Options();
            for (int i = 0; i < 20; i++)
            {
                options.ResolutionDecClick();
            }
            // Twenty steps down stop at the first entry; one step up both shows 640X480 and
            // applies it to the screen.
            Assert.Equal("640X400", options.ResolutionValueText.text);
            options.ResolutionIncClick();
            Assert.Equal("640X480", options.ResolutionValueText.text);
            Assert.Equal((640, 480), (Screen.width, Screen.height));
            for (int i = 0; i < 20; i++)
            {
                options.ResolutionIncClick();
            }
            // Twenty steps up stop at the last entry.
            Assert.Equal("1920X1080", options.ResolutionValueText.text);
            Assert.Equal(1920, Screen.width);
        }

        [Fact]
        public void LevelButtonsSetTheirTriggersAndLoadTheirLevel()
        {
            Menu().StartButtonClick();
            Engine.RunFrames(1);
            var clicks = Game.Get<SelectLevelClicks>("LevelsPanel");
            var animator = Game.Get<Animator>("level_3");
            clicks.OverLevelButton("3");
            // Each call is expected to leave exactly one trigger, its own, in the animator's list.
            Assert.Equal(new[] { "mouse_over" }, animator.triggers);
            clicks.MouseLeftButton("3");
            Assert.Equal(new[] { "mouse_left" }, animator.triggers);
            clicks.SelectLevelButtonClick(1);
            Assert.NotNull(Game.Find("Player"));
        }

        [Fact]
        public void UnknownLevelOnlyLogsAndTheMenuStays()
        {
            Menu();
            string log = Game.Log(() => Game.Get<SelectLevelClicks>("LevelsPanel").SelectLevelButtonClick(2));
            // Level 2 is expected to log its scene name and stay in the menu instead of loading.
            Assert.Contains("level_2", log);
            Assert.NotNull(Game.Find("MainMenu"));
        }

        [Fact]
        public void BackgroundTypesOneCharacterEveryDelayFrames()
        {
            Menu();
            var text = Game.Get<Text>("BackgroundCode");
            Engine.RunFrames(27);
            // Start's frame plus 27 more are expected to type exactly these 14 characters, newline
            // included, so changing the delay or the source text changes this count.
            Assert.Equal("void Update()\n", text.text);
        }
    }
}
