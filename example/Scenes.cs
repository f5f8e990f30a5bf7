/*
 * Builds the two loadable scenes in code. Register maps each scene name to a builder, wrapped by
 * Load so that "scene: <name>" is printed once the objects exist. MainMenu and Level1 create
 * objects with Make, attach the game's scripts and fill the fields those scripts read, wiring
 * references only between objects made in the same builder. The private helpers cover repeated
 * shapes: MakeCamera, Box for 2D colliders, Wall for solid colliders on the walls layer, Pickup
 * for item triggers, and Tween and Block for Fungus commands that run when the flowchart object
 * receives a message.
 */
using System;
using Assets.scenes.game_scenes.common_shit.LightSystem;
using Assets.scenes.game_scenes.common_shit.Player;
using Assets.scenes.game_scenes.level_1;
using Assets.scenes.game_scenes.level_1._0Music;
using Assets.scenes.game_scenes.level_1.dialog;
using Assets.scenes.game_scenes.level_1.dialog.EnterGuard;
using Assets.scenes.game_scenes.level_1.dialog.Naparnik;
using Assets.scenes.game_scenes.level_1.doors;
using Assets.scenes.game_scenes.level_1.rooms;
using Assets.scenes.main_menu_scene.scripts;
using Assets.scenes.main_menu_scene.scripts.LevelsPanel;
using Fungus;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds the scenes as Unity would load them from the scene files: every object, component and
    /// Inspector value the scripts use. The README's map lists level_1.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Masks below are built as 1 &lt;&lt; layer: walls alone give 1 &lt;&lt; 9 = 512, and
        /// player plus walls give 256 | 512 = 768.
        /// </summary>
        public const int PlayerLayer = 8;
        public const int WallsLayer = 9;

        public static void Register()
        {
            // Each builder runs inside Engine.LoadLevel after the previous scene's objects,
            // coroutines and contacts have been cleared.
            Engine.AddScene("main_menu_scene", () => Load("main_menu_scene", MainMenu));
            Engine.AddScene("level_1", () => Load("level_1", Level1));
        }

        private static void Load(string sceneName, Action build)
        {
            build();
            // Printed after building, so any log output produced during construction comes before
            // this line.
            Console.WriteLine("scene: " + sceneName);
        }

        public static void MainMenu()
        {
            MakeCamera();
            var menu = Make("MainMenu", 0, 0);
            var buttons = menu.AddComponent<MainMenuButtons>();
            // The button is a child of MainMenu, placed one unit above it.
            buttons.ContinueButton = Make("ContinueButton", 0, 1, menu).AddComponent<Button>();

            buttons.LevelsPanel = Make("LevelsPanel", 0, 0);
            buttons.LevelsPanel.AddComponent<LevelsPanel>();
            buttons.LevelsPanel.AddComponent<SelectLevelClicks>();
            // Ten buttons named level_1 to level_10 sit at x = 1 to 10 under the levels panel,
            // each with its own Animator.
            for (int i = 1; i <= 10; i++)
            {
                Make("level_" + i, i, 0, buttons.LevelsPanel).AddComponent<Animator>();
            }

            buttons.OptionsPanel = Make("OptionsPanel", 0, 0);
            var options = buttons.OptionsPanel.AddComponent<OptionsMenuButtons>();
            options.SoundValueText = Make("SoundValue", 0, 1, buttons.OptionsPanel).AddComponent<Text>();
            options.MusicValueText = Make("MusicValue", 0, 0, buttons.OptionsPanel).AddComponent<Text>();
            options.ResolutionValueText = Make("ResolutionValue", 0, -1, buttons.OptionsPanel).AddComponent<Text>();

            buttons.CreditsPanel = Make("CreditsPanel", 0, 0);
            // The three panels start hidden; their children keep activeSelf, so activating a panel
            // shows them too.
            buttons.LevelsPanel.SetActive(false);
            buttons.OptionsPanel.SetActive(false);
            buttons.CreditsPanel.SetActive(false);

            var code = Make("BackgroundCode", 0, 0);
            code.AddComponent<Text>();
            var writing = code.AddComponent<BackgroundCodeWriting>();
            // As a verbatim string, \n and \t stay as a backslash and a letter, not a real line
            // break or tab.
            writing.Codes = @"void Update()\n{\n\tSneakPast(guard);\n}";
            writing.Delay = 2;

            Make("Music", 0, 0).AddComponent<AudioSource>();
        }

        public static void Level1()
        {
            var hud = Make("PanelItemsGUI", 0, 0);
            var ironKeyImage = Make("IronKey", 0, 0, hud);
            // Both HUD icons start at 0.3 alpha.
            ironKeyImage.AddComponent<Image>().color = new Color(1, 1, 1, 0.3f);
            var documentsImage = Make("Documents", 1, 0, hud);
            documentsImage.AddComponent<Image>().color = new Color(1, 1, 1, 0.3f);
            var busted = Make("BustedPanel", 0, 0);
            var deadByCar = Make("DeadByCarPanel", 0, 0);
            // Both panels start hidden; PlayerMoves receives them as direct references below,
            // since GameObject.Find does not return inactive objects.
            busted.SetActive(false);
            deadByCar.SetActive(false);

            var audio = Make("Audio", 0, 0);
            audio.tag = "Audio";
            audio.AddComponent<AudioSource>();
            var clips = audio.AddComponent<AudioSourceManager>();
            // AllMusic gets just two entries, BUSTED and Door, each with a clip identified only by
            // its name.
            clips.AllMusic.Add(new AudioPair { AudioEnum = AudioEnum.BUSTED, Clip = new AudioClip { name = "busted" } });
            clips.AllMusic.Add(new AudioPair { AudioEnum = AudioEnum.Door, Clip = new AudioClip { name = "door" } });

            var player = Make("Player", 0, 0);
            player.tag = "Player";
            // Layer 8 lies inside the guard's 768 mask, which lets its casts reach the player as
            // well as the walls.
            player.layer = PlayerLayer;
            var moves = player.AddComponent<PlayerMoves>();
            player.AddComponent<PlayerItems>();
            moves.anim = player.AddComponent<Animator>();
            // The player's box is solid. The engine only reports pairs in which one collider is a
            // trigger, so the player meets the door, the pickups, the roof, the guards, the
            // backstage and the cars through their trigger boxes.
            Box(player, 0.8f, 0.8f, false);
            var sprite = Make("Sprite", 0, 0, player);
            sprite.AddComponent<SpriteRenderer>();
            Make("Foots", 0, -0.3f, player);
            moves.LanternChild = Make("Lantern", 0, 0, player);
            moves.Lantern = moves.LanternChild.AddComponent<DynamicLight>();
            moves.Speed = 5;
            moves.BustedPanel = busted;
            moves.DeadByCarPanel = deadByCar;
            // Both the movement mask and the lantern mask are 512, which covers the walls layer
            // only (the closed door is on it too).
            moves.layerMask = 1 << WallsLayer;
            moves.LanternMask = 1 << WallsLayer;

            var borders = Make("LevelBorders", 0, 0);
            Make("BorderLeft", -12, 0, borders);
            Make("BorderRight", 12, 0, borders);
            Make("BorderTop", 0, 12, borders);
            Make("BorderBottom", 0, -14, borders);
            // The four border markers sit at x = -12 and 12 and y = 12 and -14, the same rectangle
            // the outer walls enclose.
            MakeCamera().AddComponent<CameraFollows>().LevelBordersParent = borders;

            // Wall takes a centre, then a width and a height. For example, the west wall centred
            // at x = -12.25 with width 0.5 spans -12.5 to -12, and centred at y = -1 with height
            // 26 spans -14 to 12, matching the borders.
            Wall("WallWest", -12.25f, -1, 0.5f, 26);
            Wall("WallEast", 12.25f, -1, 0.5f, 26);
            Wall("WallNorth", 0, 12.25f, 25, 0.5f);
            Wall("WallSouth", 0, -14.25f, 25, 0.5f);
            // The room spans x = -12 to -6 between the walls at y = 4 and y = -4. Its east side is
            // built from two 3-high pieces centred at y = ±2.5, covering 1 to 4 and -4 to -1,
            // which leaves a gap from -1 to 1 for the door.
            Wall("RoomWallNorth", -9, 4, 6, 0.5f);
            Wall("RoomWallSouth", -9, -4, 6, 0.5f);
            Wall("RoomWallEastTop", -6, 2.5f, 0.5f, 3);
            Wall("RoomWallEastBottom", -6, -2.5f, 0.5f, 3);
            Wall("GuardWall", 6, 9.5f, 0.5f, 3);

            // The door's 1.5 by 2 trigger lies outside the room at x = -4.75. Its children sit at
            // local x = -1.25, which is world x = -6, inside the wall gap.
            var door = Make("Door", -4.75f, 0);
            Box(door, 1.5f, 2, true);
            var doorScript = door.AddComponent<DoorScript>();
            doorScript.RequiresKey = true;
            doorScript.ClosedDoor = Make("DoorClosed", -1.25f, 0, door);
            doorScript.ClosedDoor.layer = WallsLayer;
            doorScript.ClosedDoor.AddComponent<SpriteRenderer>();
            // The closed door fills the gap as a solid box on the walls layer. The open door
            // starts hidden.
            Box(doorScript.ClosedDoor, 0.5f, 2, false);
            doorScript.OpenDoor = Make("DoorOpen", -1.25f, 0, door);
            doorScript.OpenDoor.AddComponent<SpriteRenderer>();
            doorScript.OpenDoor.SetActive(false);
            doorScript.OpenDoorGUI = Make("DoorHint", 0, 1.5f, door);
            doorScript.OpenDoorGUI.SetActive(false);

            var roof = Make("RoomRoof", -9, 0);
            roof.AddComponent<SpriteRenderer>();
            roof.AddComponent<RoomHideScript>();
            // The roof's 5 by 7 trigger covers the room interior from x = -11.5 to -6.5 and y =
            // -3.5 to 3.5.
            Box(roof, 5, 7, true);

            // The key lies in the open at (0, 4), and the documents lie inside the room at (-9,
            // 0). The returned scripts supply the ItemType used in the block messages at the end.
            var ironKey = Pickup("IronKeyPickup", 0, 4, PlayerItemsEnum.IronKey);
            var documents = Pickup("DocumentsPickup", -9, 0, PlayerItemsEnum.Documents);

            var flowchartObject = Make("Flowchart", 0, 0);
            // Every Block added below goes onto this same object alongside the Flowchart and
            // StartDialog.
            var flowchart = flowchartObject.AddComponent<Flowchart>();
            flowchartObject.AddComponent<StartDialog>();

            var guard = Make("Guard", -4, 9.5f);
            Box(guard, 0.8f, 0.8f, true);
            guard.AddComponent<SpriteRenderer>();
            var smokeGuard = guard.AddComponent<SmokeGuard>();
            smokeGuard.StepsPositionGameObject = Make("Steps", 0, -0.5f, guard);
            // The patrol points live under a root object at the origin, so their local positions
            // (-4, 9) and (4, 9) are also world positions; the guard itself starts at (-4, 9.5).
            smokeGuard.MovePointsParent = Make("GuardPoints", 0, 0);
            Make("Point1", -4, 9, smokeGuard.MovePointsParent);
            Make("smoke", 4, 9, smokeGuard.MovePointsParent);
            smokeGuard.Speed = 2;
            smokeGuard.SmokingTime = 3;
            smokeGuard.PlayerAndWallsLayerMask = (1 << PlayerLayer) | (1 << WallsLayer);
            smokeGuard.WallsMask = 1 << WallsLayer;

            // The entry guard's 2 by 2 trigger at (-8, 7) lies north of the room's north wall at y
            // = 4.
            var enterGuard = Make("EnterGuard", -8, 7);
            Box(enterGuard, 2, 2, true);
            enterGuard.AddComponent<EnterGuard>().fc = flowchart;

            var partner = Make("Partner", 9, 0);
            partner.AddComponent<SpriteRenderer>();
            var naparnica = partner.AddComponent<EntersNaparnica>();
            naparnica.fc = flowchart;
            // The partner script receives the player's Sprite child and Lantern child directly.
            naparnica.playersprite = sprite;
            naparnica.playerlnatern = moves.LanternChild;
            naparnica.Otchet = Make("Report", 0, 0);
            // Both report and camera views are created hidden at the origin.
            naparnica.Otchet.SetActive(false);
            naparnica.InsiderCameras = Make("CamerasView", 0, 0);
            naparnica.InsiderCameras.SetActive(false);
            // The backstage trigger at (6, 0) and its script reference the partner script, and the
            // partner script references the backstage object.
            naparnica.BackStage = Make("BackStage", 6, 0);
            Box(naparnica.BackStage, 1, 3, true);
            var backStage = naparnica.BackStage.AddComponent<BackStageScript>();
            backStage.Naparnica = naparnica;
            backStage.BackStageSprite = Make("BackStageSprite", 0, 0, naparnica.BackStage);
            backStage.BackStageSprite.AddComponent<SpriteRenderer>();

            var car = Make("Car", 0, 0);
            Box(car, 2, 1, true);
            car.AddComponent<SpriteRenderer>();
            car.AddComponent<CarMovesScript>().Speed = 8;
            Make("Headlight", 1, 0, car).AddComponent<DynamicLight>();
            var spawner = Make("CarsSpawner", 0, -10).AddComponent<CarsSpawnScript>();
            // MakePrefab takes the car and its Headlight out of the scene list, so the template is
            // neither updated nor collided with; the spawner works from it as an asset.
            spawner.CarsPrefab.Add(Engine.MakePrefab(car));
            // A single lane at y = -10 runs from x = -11 to 11, inside the bottom border at -14.
            spawner.SpawnPoints.Add(new SpawnPointInfo
            {
                StartPoint = Make("SpawnStart", -11, -10).transform,
                EndPoint = Make("SpawnEnd", 11, -10).transform,
                SecondsToSpawn = 3,
                CarFace = CarFacing.LeftToRight
            });

            // Each Tween adds an iTween command to the flowchart object, aimed at another object;
            // each Block groups commands under the message that starts them.
            var punchPartner = Tween<PunchScale>(flowchartObject, partner, "partner_punch", 1);
            punchPartner.amount = new Vector3(0.2f, 0.2f, 0);
            Block(flowchartObject, StartDialogMessages.PodoShelKNaparnice, punchPartner);
            var shakeCameras = Tween<ShakeScale>(flowchartObject, naparnica.InsiderCameras, "cameras_shake", 0.5f);
            shakeCameras.amount = new Vector3(0.1f, 0.1f, 0);
            Block(flowchartObject, StartDialogMessages.FinishedLookCameras, shakeCameras);
            var wobblePartner = Tween<PunchRotation>(flowchartObject, partner, "partner_wobble", 0.5f);
            wobblePartner.amount = new Vector3(0, 0, 15);
            Block(flowchartObject, "naparnica_shows_cameras_again", wobblePartner);
            var turnPartner = Tween<RotateAdd>(flowchartObject, partner, "partner_turn", 1);
            turnPartner.offset = new Vector3(0, 0, 90);
            // In the finished_level block, StopTweens comes after the turn, so it starts only once
            // the turn's command continues.
            Block(flowchartObject, "finished_level", turnPartner, flowchartObject.AddComponent<StopTweens>());
            var stopPunch = flowchartObject.AddComponent<StopTween>();
            stopPunch.tweenName = "partner_punch";
            var shakeGuard = Tween<ShakeScale>(flowchartObject, guard, "guard_shake", 0.5f);
            shakeGuard.amount = new Vector3(0.1f, 0.1f, 0);
            // Approaching the entry guard first stops the tween named "partner_punch", then shakes
            // the guard.
            Block(flowchartObject, StartDialogMessages.PodoshelKEnterGuard, stopPunch, shakeGuard);
            var punchKey = Tween<PunchScale>(flowchartObject, ironKeyImage, "key_punch", 0.5f);
            punchKey.amount = new Vector3(0.3f, 0.3f, 0);
            // The enum's name goes into the message, giving "first_visit_IronKey" here and
            // "first_visit_Documents" below.
            Block(flowchartObject, "first_visit_" + ironKey.ItemType, punchKey);
            var punchDocuments = Tween<PunchScale>(flowchartObject, documentsImage, "documents_punch", 0.5f);
            punchDocuments.amount = new Vector3(0.3f, 0.3f, 0);
            Block(flowchartObject, "first_visit_" + documents.ItemType, punchDocuments);
        }

        /// <summary>
        /// x and y are local to the parent; with no parent the object is a root, so they are world
        /// coordinates, and z stays 0.
        /// </summary>
        private static GameObject Make(string name, float x, float y, GameObject parent = null)
        {
            var gameObject = new GameObject(name);
            gameObject.transform.SetParent(parent == null ? null : parent.transform);
            gameObject.transform.localPosition = new Vector3(x, y);
            return gameObject;
        }

        private static GameObject MakeCamera()
        {
            var camera = Make("Main Camera", 0, 0);
            // The camera is moved to z = -100 after Make has set its local position.
            camera.transform.position = new Vector3(0, 0, -100);
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            return camera;
        }

        private static void Box(GameObject gameObject, float width, float height, bool isTrigger)
        {
            var box = gameObject.AddComponent<BoxCollider2D>();
            // Size is in world units, centred on the object.
            box.size = new Vector2(width, height);
            box.isTrigger = isTrigger;
        }

        private static void Wall(string name, float x, float y, float width, float height)
        {
            var wall = Make(name, x, y);
            wall.layer = WallsLayer;
            Box(wall, width, height, false);
        }

        private static GetKeyScript Pickup(string name, float x, float y, PlayerItemsEnum item)
        {
            var pickup = Make(name, x, y);
            Box(pickup, 1, 1, true);
            var script = pickup.AddComponent<GetKeyScript>();
            script.ItemType = item;
            return script;
        }

        /// <summary>
        /// The caller sets the fields specific to T (amount or offset) after this returns.
        /// </summary>
        private static T Tween<T>(GameObject flowchart, GameObject target, string tweenName, float duration) where T : iTweenCommand
        {
            var command = flowchart.AddComponent<T>();
            command.targetObject = target;
            command.tweenName = tweenName;
            command.duration = duration;
            return command;
        }

        private static void Block(GameObject flowchart, string message, params Command[] commands)
        {
            var block = flowchart.AddComponent<Block>();
            block.message = message;
            // The commands run in array order, each starting after the previous one continues.
            block.commandList.AddRange(commands);
        }
    }
}
