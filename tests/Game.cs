/*
 * Gives the test classes one entry point into the game: a static constructor prepares a temporary
 * data folder and registers the scenes once, Start loads a scene and advances a frame, Find, Get
 * and Block look objects up by name, and Walk, Key and Teleport change input or position and then
 * advance frames. Parallel test runs are turned off because these helpers share static engine,
 * input and console state.
 */
using System;
using System.IO;
using System.Linq;
using Example;
using Fungus;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs the game as the example program joins it: its scene builders, the stand-in's frames and
    /// input. The data folder is fresh but for a levels.xml of two levels, and is set before the
    /// settings and levels are first read.
    /// </summary>
    public static class Game
    {
        /// <summary>
        /// Runs once, before the first use of any Game member, so every test in the run sees the
        /// same data folder.
        /// </summary>
        static Game()
        {
            Application.dataPath = Directory.CreateTempSubdirectory("game-tests").FullName;
            File.WriteAllText(Path.Combine(Application.dataPath, "levels.xml"),
                "<LevelsArrayForXml><AllLevels>" +
                "<LevelModel><Id>1</Id><Name>level1</Name><OpenState>Opened</OpenState></LevelModel>" +
                "<LevelModel><Id>2</Id><Name>level2</Name><OpenState>Closed</OpenState></LevelModel>" +
                "</AllLevels></LevelsArrayForXml>");
            Scenes.Register();
        }

        public static void Start(string scene)
        {
            Application.LoadLevel(scene);
            Engine.RunFrames(1);
        }

        public static GameObject Find(string name)
        {
            // Returns null when no object has the name, which tests use to check that an object is
            // gone; Get then throws on that null.
            return Engine.sceneObjects.FirstOrDefault(o => o.name == name);
        }

        public static T Get<T>(string name)
        {
            return Find(name).GetComponent<T>();
        }

        public static Block Block(string message)
        {
            return Find("Flowchart").GetComponents<Block>().First(b => b.message == message);
        }

        public static void Walk(string axis, float value, int frames)
        {
            Input.SetAxis(axis, value);
            Engine.RunFrames(frames);
            // Resets the axis so the next frames run without this input.
            Input.SetAxis(axis, 0);
        }

        public static void Key(KeyCode key)
        {
            Input.PressKey(key);
            Engine.RunFrames(2);
        }

        public static void Teleport(float x, float y)
        {
            Find("Player").transform.position = new Vector3(x, y);
            Engine.RunFrames(1);
        }

        public static string Log(Action action)
        {
            var output = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try
            {
                action();
            }
            finally
            {
                // Restored in finally so a throwing action does not leave console output captured.
                Console.SetOut(output);
            }
            return log.ToString();
        }
    }
}
