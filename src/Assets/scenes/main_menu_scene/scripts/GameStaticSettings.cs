/*
 * Keeps the game's music volume, sound volume and screen resolution in one model, loaded once from
 * configs.xml in the application data folder. The static constructor runs on first use. If the
 * file exists it is deserialized, and the start model is used if that fails. If there is no file,
 * a new one is written from the start model. Each setter updates the model and applies the change
 * to the scene or the screen right away.
 */
using System;
using System.Xml;
using UnityEngine;
using System.Xml.Serialization;
using System.IO;
using System.Linq;
using Debug = UnityEngine.Debug;

namespace Assets.scenes.main_menu_scene.scripts
{
    public static class GameStaticSettings
    {
        private static GameSettingsModel model;

        static GameStaticSettings()
        {
            string configfile = Application.dataPath + "/configs.xml";
            if (File.Exists(configfile))
            {
                try
                {
                    // If loading fails, the start values are used.
                    LoadConfigsFromFile(configfile);
                }
                catch (Exception ex)
                {
                    Debug.Log("Error loading");
                    Debug.LogException(ex);
                    model = GameSettingsModel.GetStartModel();
                }
            }
            else
            {
                model = GameSettingsModel.GetStartModel();
                // The handle from File.Create is closed at once, so the file is not held open when
                // SaveConfigsToFile opens it again.
                File.Create(configfile).Close();
                try
                {
                    // A failed save is only logged, and the start model stays in memory for this
                    // session.
                    SaveConfigsToFile(configfile);
                }
                catch (Exception ex)
                {
                    Debug.Log("Error saving " + configfile);
                    Debug.LogException(ex);
                }
            }
        }

        private static void SaveConfigsToFile(string configfile)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(GameSettingsModel));
                // FileMode.Create overwrites any content the file already has.
                FileStream stream = new FileStream(configfile, FileMode.Create);
                serializer.Serialize(stream, model);
                stream.Close();
            }
            catch (Exception)
            {
                throw;
            }
        }

        private static void LoadConfigsFromFile(string configfile)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(GameSettingsModel));
            using FileStream stream = new FileStream(configfile, FileMode.Open);
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            // A null XmlResolver stops the reader from fetching external DTDs or entities while it
            // parses the file.
            readerSettings.XmlResolver = null;
            using XmlReader reader = XmlReader.Create(stream, readerSettings);
            model = serializer.Deserialize(reader) as GameSettingsModel;
        }

        public static void SetMusic(int value)
        {
            model.MusicVolume = value;
            var audioSource = UnityEngine.Object.FindObjectsOfType<AudioSource>().FirstOrDefault(a => a.name.ToLower().IndexOf("music") != -1);
            if (audioSource == null)
            {
                return;
            }
            // The first AudioSource whose name contains "music" is set. Volume is value × 0.1, so
            // 10 gives full volume.
            audioSource.volume = 0.1f * model.MusicVolume;
        }

        public static int GetMusic()
        {
            return model.MusicVolume;
        }

        public static void SetSounds(int value)
        {
            model.SoundsVolume= value;
            // Picks the first AudioSource whose lower-cased name contains "sound" and uses the
            // same 0.1 scale as music.
            var audioSource = UnityEngine.Object.FindObjectsOfType<AudioSource>().FirstOrDefault(a => a.name.ToLower().IndexOf("sound") != -1);
            if (audioSource == null)
            {
                return;
            }
            audioSource.volume = 0.1f * model.SoundsVolume;
        }

        public static int GetSound()
        {
            return model.SoundsVolume;
        }

        public static void SetResolution(ResolutionsEnum value)
        {
            model.Resolution = value;
            // The enum member's name, minus its first character, is split on 'X' into width and
            // height, so a name such as R800X600 would give 800 and 600. The true argument asks
            // for full screen.
            string[] wh = value.ToString().Substring(1).Split('X');
            Screen.SetResolution(int.Parse(wh[0]), int.Parse(wh[1]), true);
        }

        public static ResolutionsEnum GetResolution()
        {
            return model.Resolution;
        }
    }
}
