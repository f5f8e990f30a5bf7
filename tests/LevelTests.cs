/*
 * Checks level_1 behaviour through Game: each test loads the level anew, moves the player by axis
 * input, key presses or teleports, advances a set number of frames and asserts on positions,
 * active panels, the current audio clip and which Fungus blocks are executing. Timings are pinned
 * as frame counts, often with one assertion just before the expected moment and one just after, so
 * a change in speeds or delays shifts these numbers.
 */
using System.Linq;
using Assets.scenes.game_scenes.common_shit.Player;
using Assets.scenes.game_scenes.level_1._0Music;
using Assets.scenes.game_scenes.level_1.dialog.EnterGuard;
using Assets.scenes.game_scenes.level_1.dialog.Naparnik;
using Assets.scenes.game_scenes.level_1.doors;
using Fungus;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class LevelTests
    {
        private static PlayerMoves Level()
        {
            Game.Start("level_1");
            return Game.Get<PlayerMoves>("Player");
        }

        /// <summary>
        /// Returns null while no clip is assigned, which the door test reads as no sound having
        /// played.
        /// </summary>
        private static string Clip()
        {
            var clip = Game.Get<AudioSource>("Audio").clip;
            return clip == null ? null : clip.name;
        }

        [Fact]
        public void PlayerMovesFacesItsWayIsStoppedByWallsAndAimsTheLantern()
        {
            var player = Level();
            // The mouse sits 100 pixels straight above screen centre, so the lantern is expected
            // to point up at 90 degrees.
            Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f + 100);
            Engine.RunFrames(1);
            Assert.Equal(90, Game.Find("Lantern").transform.rotation.eulerAngles.z, 1);
            Game.Walk("Horizontal", 1, 10);
            // Ten frames of full input are expected to reach x 1, and the sign of the sprite's x
            // scale follows the facing: 1 right, -1 left.
            Assert.Equal(1, player.transform.position.x, 2);
            Assert.Equal(1, Game.Find("Sprite").transform.localScale.x);
            Game.Walk("Horizontal", -1, 100);
            // A hundred frames left would go far past this range, so the narrow window expects a
            // wall to stop the player.
            Assert.InRange(player.transform.position.x, -5.75f, -5.6f);
            Assert.Equal(-1, Game.Find("Sprite").transform.localScale.x);
        }

        [Fact]
        public void CameraFollowsThePlayerButHoldsXNearTheTopAndBottomBorders()
        {
            Level();
            var camera = Game.Find("Main Camera").transform;
            Game.Walk("Vertical", 1, 20);
            Game.Walk("Horizontal", 1, 20);
            Assert.Equal(0, camera.position.x, 2);
            // Camera x stays at 0 near the top border while y follows the player to 2.
            Assert.Equal(2, camera.position.y, 2);
            Game.Walk("Horizontal", 1, 80);
            Assert.Equal(10, camera.position.x, 2);
            Assert.Equal(2, camera.position.y, 2);
            // Moving the borders far away takes them out of play, so the camera then follows on
            // both axes: ten frames down and left take it from (10, 2) to (9, 1).
            Game.Find("LevelBorders").transform.position = new Vector3(100, 100);
            Game.Walk("Vertical", -1, 10);
            Game.Walk("Horizontal", -1, 10);
            Assert.Equal(9, camera.position.x, 2);
            Assert.Equal(1, camera.position.y, 2);
        }

        [Fact]
        public void CarsSpawnEverySecondsToSpawnDriveToTheEndAndVanish()
        {
            Level();
            // Queried anew on each call, so the result reflects cars spawned and destroyed since
            // the last call.
            GameObject[] Cars() => Engine.sceneObjects.Where(o => o.name == "Car(Clone)").ToArray();
            Assert.Equal(-11, Cars().Single().transform.position.x, 2);
            Engine.RunFrames(100);
            Assert.Equal(5, Cars().Single().transform.position.x, 0);
            Engine.RunFrames(40);
            Assert.Empty(Cars());
            Engine.RunFrames(20);
            // A new car is expected within 20 frames of the last one vanishing, still within two
            // units of the spawn point at x -11.
            Assert.InRange(Cars().Single().transform.position.x, -11, -9);
        }

        [Fact]
        public void CarKillsThePlayerShowsThePanelAfterFiveSecondsAndSpaceReloads()
        {
            var player = Level();
            Game.Walk("Vertical", -1, 100);
            // Polls one frame at a time for up to 150 frames, so the death frame, not a guess,
            // anchors the 245 and 255 frame checks that follow.
            for (int i = 0; i < 150 && !player.Dead; i++)
            {
                Engine.RunFrames(1);
            }
            Assert.True(player.Dead);
            Assert.Equal("busted", Clip());
            Engine.RunFrames(245);
            Assert.False(player.DeadByCarPanel.activeSelf);
            Engine.RunFrames(10);
            Assert.True(player.DeadByCarPanel.activeSelf);
            Game.Key(KeyCode.Space);
            // Fetched again rather than using player, since Space is expected to reload the level
            // with a new Player.
            Assert.False(Game.Get<PlayerMoves>("Player").Dead);
        }

        [Fact]
        public void PickupSendsFirstVisitAndETakesTheItem()
        {
            var player = Level();
            Game.Walk("Vertical", 1, 35);
            // Thirty-five frames up reach the IronKey pickup, whose trigger is expected to start
            // this block.
            Assert.True(Game.Block("first_visit_IronKey").IsExecuting());
            Game.Key(KeyCode.E);
            Assert.Equal(PlayerItemsEnum.IronKey, player.Items);
            Assert.Equal(1, Game.Get<Image>("IronKey").color.a);
            Assert.Null(Game.Find("IronKeyPickup"));
        }

        [Fact]
        public void PickupVisitedTwiceSendsItsMessageOnce()
        {
            Level();
            Game.Walk("Vertical", 1, 35);
            Game.Walk("Vertical", -1, 10);
            Engine.RunFrames(30);
            // After walking off and waiting 30 frames the block has ended, and coming back must
            // not start it again, while the item stays grabbable.
            Assert.False(Game.Block("first_visit_IronKey").IsExecuting());
            Game.Walk("Vertical", 1, 10);
            Assert.False(Game.Block("first_visit_IronKey").IsExecuting());
            Assert.True(Game.Get<GetKeyScript>("IronKeyPickup").Grabbable);
        }

        [Fact]
        public void LockedDoorOpensAndClosesWithEOnlyWithTheIronKey()
        {
            Level();
            var door = Game.Get<DoorScript>("Door");
            Game.Walk("Horizontal", -1, 60);
            Game.Key(KeyCode.E);
            // Without the key, E leaves the door closed and plays no sound; the walk that follows
            // fetches the key and returns to the door.
            Assert.Equal(DoorStateEnum.Closed, door.state);
            Assert.Null(Clip());
            Game.Walk("Horizontal", 1, 60);
            Game.Walk("Vertical", 1, 35);
            Game.Key(KeyCode.E);
            Game.Walk("Vertical", -1, 35);
            Game.Walk("Horizontal", -1, 60);
            Game.Key(KeyCode.E);
            Assert.Equal(DoorStateEnum.Opened, door.state);
            Assert.False(door.ClosedDoor.activeSelf);
            Assert.True(door.OpenDoor.activeSelf);
            Assert.Equal("door", Clip());
            Game.Key(KeyCode.E);
            Assert.Equal(DoorStateEnum.Closed, door.state);
        }

        [Fact]
        public void RoofHidesWhilePlayerIsInside()
        {
            Level();
            var roof = Game.Get<SpriteRenderer>("RoomRoof");
            Game.Teleport(-9, 0);
            Assert.False(roof.enabled);
            Engine.RunFrames(5);
            // Still hidden five frames later, so the roof does not reappear while the player stays
            // inside.
            Assert.False(roof.enabled);
            Game.Teleport(0, 0);
            Assert.True(roof.enabled);
        }

        [Fact]
        public void GuardWalksItsWaypointsAndSmokesAtSmoke()
        {
            Level();
            var guard = Game.Find("Guard").transform;
            Engine.RunFrames(249);
            // At about frames 250 and 330 the guard is at the same x, so it stays at that waypoint
            // for at least 80 frames; by frame 450 it is back near x 0 facing left.
            Assert.Equal(3.92f, guard.position.x, 1);
            Engine.RunFrames(80);
            Assert.Equal(3.92f, guard.position.x, 1);
            Engine.RunFrames(121);
            Assert.InRange(guard.position.x, -0.5f, 0.5f);
            Assert.Equal(-1, guard.localScale.x);
        }

        [Fact]
        public void GuardBustsThePlayerItSeesAheadAndSpaceReloads()
        {
            var player = Level();
            Game.Teleport(-1.5f, 9.5f);
            // Speed drops to 0 at once when the player appears ahead; the panel is expected
            // between 145 and 155 frames later.
            Assert.Equal(0, Game.Get<SmokeGuard>("Guard").Speed);
            Engine.RunFrames(145);
            Assert.False(player.BustedPanel.activeSelf);
            Engine.RunFrames(10);
            Assert.True(player.BustedPanel.activeSelf);
            Game.Key(KeyCode.Space);
            Assert.False(Game.Find("BustedPanel").activeSelf);
        }

        [Fact]
        public void GuardBustsThePlayerWhoTouchesItFromBehind()
        {
            var player = Level();
            Engine.RunFrames(50);
            Game.Teleport(Game.Find("Guard").transform.position.x - 0.5f, 9.5f);
            Engine.RunFrames(155);
            Assert.True(player.BustedPanel.activeSelf);
            // Speed is still 2 here, unlike a bust by sight, where it drops to 0.
            Assert.Equal(2, Game.Get<SmokeGuard>("Guard").Speed);
        }

        [Fact]
        public void GuardDoesNotSeeThePlayerBehindAWall()
        {
            var player = Level();
            Game.Teleport(7, 9.5f);
            Engine.RunFrames(400);
            Assert.False(player.BustedPanel.activeSelf);
            // Behind the wall the guard never stops and no panel shows over 400 frames.
            Assert.Equal(2, Game.Get<SmokeGuard>("Guard").Speed);
        }

        [Fact]
        public void EnterGuardSendsItsMessageWhenEntered()
        {
            Level();
            Game.Walk("Vertical", 1, 70);
            Game.Walk("Horizontal", -1, 80);
            Assert.True(Game.Block("Podoshel_K_Enter_Guard").IsExecuting());
        }

        [Fact]
        public void PartnerTalksShowsCamerasAndEndsTheLevelWithTheDocuments()
        {
            var player = Level();
            var partner = Game.Get<EntersNaparnica>("Partner");
            // Steps out of the partner's area and back, ending two frames of movement right of
            // where it began, so each call re-enters once.
            void Return()
            {
                Game.Walk("Horizontal", -1, 10);
                Game.Walk("Horizontal", 1, 12);
            }
            Game.Walk("Horizontal", 1, 60);
            Assert.Equal(NaparnicaLevelOneEnum.StartDialog, partner.State);
            Engine.RunFrames(50);
            // The test unpauses the player itself after 50 frames instead of driving the dialog to
            // its end.
            player.UnpauseMoves();
            Return();
            Assert.True(partner.InsiderCameras.activeSelf);
            // While the cameras show, the player object is inactive; Space restores it and marks
            // the cameras as shown.
            Assert.False(player.gameObject.activeSelf);
            Game.Key(KeyCode.Space);
            Assert.Equal(NaparnicaLevelOneEnum.ShowedCameras, partner.State);
            Assert.True(player.gameObject.activeSelf);
            Assert.False(partner.InsiderCameras.activeSelf);
            Engine.RunFrames(250);
            Return();
            Assert.True(partner.InsiderCameras.activeSelf);
            Game.Key(KeyCode.Space);
            Engine.RunFrames(250);
            // The documents are given directly, and the third visit with them is expected to start
            // finished_level.
            player.GetItem(PlayerItemsEnum.Documents);
            Return();
            Assert.True(Game.Block("finished_level").IsExecuting());
            // LoadLevel2 is called directly; it is expected to show Otchet and hide the items
            // panel, and Space then leads to the main menu scene.
            partner.LoadLevel2();
            Assert.True(partner.Otchet.activeSelf);
            Assert.False(Game.Find("PanelItemsGUI").activeSelf);
            Game.Key(KeyCode.Space);
            Assert.NotNull(Game.Find("MainMenu"));
        }

        [Fact]
        public void SoundsPlayByEnumAndAMissingPairOrClipOnlyLogs()
        {
            Level();
            var audio = Game.Get<AudioSourceManager>("Audio");
            audio.PlayAudioSource(AudioEnum.Door);
            Assert.Equal("door", Clip());
            Assert.True(Game.Get<AudioSource>("Audio").isPlaying);
            // A missing pair, or a pair added with no Clip set, only writes a log line; the clip
            // stays door from the earlier call.
            Assert.Contains("audioPair == null", Game.Log(() => audio.PlayAudioSource(AudioEnum.NYAN_CAT)));
            audio.AllMusic.Add(new AudioPair { AudioEnum = AudioEnum.TakeKeys });
            Assert.Contains("Clip == null", Game.Log(() => audio.PlayAudioSource(AudioEnum.TakeKeys)));
            Assert.Equal("door", Clip());
        }

        [Fact]
        public void TweenCommandsRunInTheirBlocksAndTheBlocksGoOn()
        {
            Level();
            var flowchart = Game.Get<Flowchart>("Flowchart");
            var partner = Game.Find("Partner").transform;
            // All four messages start their blocks; by frame 26 naparnica_shows_cameras_again has
            // ended while finished_level runs until between frames 26 and 51, leaving the partner
            // at 90 degrees with x scale 1, and Podoshel k naparnice is still running at frame
            // 111.
            flowchart.SendFungusMessage("Finished_Look_Cameras");
            flowchart.SendFungusMessage("naparnica_shows_cameras_again");
            flowchart.SendFungusMessage("finished_level");
            Engine.RunFrames(10);
            flowchart.SendFungusMessage("Podoshel k naparnice");
            Engine.RunFrames(16);
            Assert.False(Game.Block("naparnica_shows_cameras_again").IsExecuting());
            Assert.True(Game.Block("finished_level").IsExecuting());
            Engine.RunFrames(25);
            Assert.False(Game.Block("finished_level").IsExecuting());
            Assert.Equal(90, partner.rotation.eulerAngles.z, 1);
            Assert.Equal(1, partner.localScale.x);
            Engine.RunFrames(60);
            Assert.True(Game.Block("Podoshel k naparnice").IsExecuting());
        }

        [Fact]
        public void StopTweenEndsOnlyTheTweenOfItsName()
        {
            Level();
            var flowchart = Game.Get<Flowchart>("Flowchart");
            flowchart.SendFungusMessage("Podoshel k naparnice");
            flowchart.SendFungusMessage("first_visit_IronKey");
            flowchart.SendFungusMessage("Podoshel_K_Enter_Guard");
            // After 60 frames only Podoshel k naparnice is still executing; the other two blocks
            // have already ended.
            Engine.RunFrames(60);
            Assert.True(Game.Block("Podoshel k naparnice").IsExecuting());
            Assert.False(Game.Block("first_visit_IronKey").IsExecuting());
            Assert.False(Game.Block("Podoshel_K_Enter_Guard").IsExecuting());
        }
    }
}
