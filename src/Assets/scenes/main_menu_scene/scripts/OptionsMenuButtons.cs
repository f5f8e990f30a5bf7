/*
 * Drives the options panel. Buttons step sound, music and resolution up or down through properties
 * that read and write GameStaticSettings and then redraw the matching Text. Volumes stay within 0
 * to 8, and resolution stays between the first and last ResolutionsEnum members. Start draws all
 * three values once, so the panel shows the stored settings on load.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.scenes.main_menu_scene.scripts
{
    public class OptionsMenuButtons : MonoBehaviour
    {
        public Text SoundValueText;
        public Text MusicValueText;
        public Text ResolutionValueText;
        public int SoundVolume
        {
            get
            {
                return GameStaticSettings.GetSound();
            }

            set
            {
                // Out-of-range values are dropped without being stored or redrawn; at 8,
                // SoundIncClick asks for 9 and nothing changes.
                if (value > 8)
                    return;

                if (value < 0)
                    return;
                GameStaticSettings.SetSounds(value);
                DisplaySoundState();
            }
        }
        public int MusicVolume
        {
            get
            {
                return GameStaticSettings.GetMusic();
            }
            set
            {
                if (value > 8)
                    return;

                if (value < 0)
                    return;
                GameStaticSettings.SetMusic(value);
                DisplayMusicState();
            }
        }
        public ResolutionsEnum Resolution
        {
            get
            {
                return GameStaticSettings.GetResolution();
            }
            set
            {
                GameStaticSettings.SetResolution(value);
                DisplayResolutionState();
            }
        }

        private void DisplayResolutionState()
        {
            // Drops the leading R of the enum name, so R1280X720 shows as 1280X720.
            ResolutionValueText.text = Resolution.ToString().Substring(1);
        }

        private void DisplayMusicState()
        {
            // Always builds eight characters, one dot per volume step and then spaces; volume 3
            // gives three dots and five spaces. The getter is read again on every loop check.
            var displayedString = string.Empty;
            for (var i = 0; i < MusicVolume; i++)
            {
                displayedString += ".";
            }
            for (var i = MusicVolume; i < 8; i++)
            {
                displayedString += " ";
            }
            MusicValueText.text = displayedString;
        }

        private void DisplaySoundState()
        {
            var displayedString = string.Empty;
            for (var i = 0; i < SoundVolume; i++)
            {
                displayedString += ".";
            }
            for (var i = SoundVolume; i < 8; i++)
            {
                displayedString += " ";
            }
            SoundValueText.text = displayedString;
        }

        private void Start()
        {
            DisplaySoundState();
                DisplayMusicState();
                DisplayResolutionState();
        }

        public void SoundIncClick()
        {
            // ++ reads the getter, adds one and passes the result to the range-checked setter.
            SoundVolume++;
        }

        public void SoundDecClick()
        {
            SoundVolume--;
        }

        public void MusicIncClick()
        {
            MusicVolume++;
        }

        public void MusicDecClick()
        {
            MusicVolume--;
        }

        public void ResolutionIncClick()
        {
            // The guard keeps ++ within the defined range, since incrementing past the last member
            // yields an undefined value.
            if (Resolution != ResolutionsEnum.R1920X1080)
                Resolution++;
        }

        public void ResolutionDecClick()
        {
            if (Resolution != ResolutionsEnum.R640X400)
                Resolution--;
        }

        
    }
}
