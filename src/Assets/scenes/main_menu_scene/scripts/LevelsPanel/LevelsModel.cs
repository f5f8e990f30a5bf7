/*
 * Keeps the unlock state of the levels in one static list, backed by levels.xml in the application
 * data folder. The static constructor runs on first use of LevelsStaticModel. It reads the file if
 * present; otherwise it builds ten levels with only the first open and writes them out. Each
 * LevelsModel copies that list through GetLevelsInfo when constructed. LevelsArrayForXml is the
 * wrapper the serializer reads and writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

namespace Assets.scenes.main_menu_scene.scripts.LevelsPanel
{
    [Serializable]
    public class LevelsModel
    {
        public List<LevelModel> Levels;
        
        public LevelsModel()
        {
            Levels = LevelsStaticModel.GetLevelsInfo();
        }
    }

    public static class LevelsStaticModel
    {
        private static List<LevelModel> allLevels;

        private static string levelsStatesFile = Application.dataPath + "/levels.xml";

        /// <summary>
        /// An exception here, such as a read failure rethrown by LoadStatesFromFile, surfaces as
        /// TypeInitializationException and leaves the class unusable for the rest of the run.
        /// </summary>
        static LevelsStaticModel()
        {
            if (File.Exists(levelsStatesFile))
            {
                LoadStatesFromFile();
            }
            else
            {
                SetStartLevelStates();
                Debug.Log("SetStartLevelStates()");

                SaveStatesToFile();
                Debug.Log("SaveStatesToFile()");
            }
        }

        private static void LoadStatesFromFile()
        {
            var container = new LevelsArrayForXml();
            try
            {
                var xmlFormatter = new XmlSerializer(typeof (LevelsArrayForXml));
                // A null XmlResolver stops the reader from fetching external resources that the
                // file refers to.
                var readerSettings = new XmlReaderSettings { XmlResolver = null };
                using (var fs = new FileStream(levelsStatesFile, FileMode.Open))
                using (var reader = XmlReader.Create(fs, readerSettings))
                    container = xmlFormatter.Deserialize(reader) as LevelsArrayForXml;
            }
            catch (Exception)
            {
                throw;
            }

            allLevels = new List<LevelModel>(container.AllLevels);
        }

        public static List<LevelModel> GetLevelsInfo()
        {
            // Copies the list but not the LevelModel objects, which are classes, so changing an
            // item's OpenState also changes the shared static entry.
            return new List<LevelModel>(allLevels);
        }

        private static void SaveStatesToFile()
        {
            var container = new LevelsArrayForXml(allLevels);
            try
            {
                var xmlFormatter = new XmlSerializer(typeof(LevelsArrayForXml));
                using (Stream fStream = new FileStream(levelsStatesFile, FileMode.Create))
                    xmlFormatter.Serialize(fStream, container);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private static void SetStartLevelStates()
        {
            allLevels = new List<LevelModel>();
            // Builds Ids 1 to 10, named level1 to level10 and all Closed, then opens only the
            // first.
            for (int i = 0; i < 10; i++)
            {
                var level = new LevelModel()
                {
                    Id = i + 1,
                    Name = "level" + (i + 1),
                    OpenState = LevelState.Closed
                };
                allLevels.Add(level);
            }
            allLevels.First().OpenState = LevelState.Opened;
        }


    }

    [Serializable]
    public class LevelsArrayForXml
    {
        public List<LevelModel> AllLevels;
        
        /// <summary>
        /// XmlSerializer needs this constructor to create the object before it fills the fields.
        /// </summary>
        public LevelsArrayForXml()
        {
            // пустой конструктор для xml сериализации
        }
        
        public LevelsArrayForXml(List<LevelModel> allLevels)
        {
            if (allLevels == null)
            {
                AllLevels = new List<LevelModel>();
                return;
            }

            AllLevels = new List<LevelModel>(allLevels);
        }
    }

    [Serializable]
    public class LevelModel
    {
        public int Id;
        public string Name;
        public LevelState OpenState;
    }

    public enum LevelState
    {
        Opened,
        Closed,
        Finished
    }

}
