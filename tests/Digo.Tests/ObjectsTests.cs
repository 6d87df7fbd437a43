/*
 * Places level objects with "put" or by clicking the level builder, runs the level, then reads
 * positions, door states, the ways each stop point allows and animations from the "show" screen.
 * Put returns the new object's name for later commands and matches, and X reads an x coordinate.
 * Here the hero runs from 0,0 along positive y and stops at 0,6, at StopLogic_4. Up runs toward
 * negative x and Down toward positive x.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Digo.Tests
{
    // Level objects placed with put or with the level builder, in play
    public class ObjectsTests
    {
        /// <summary>
        /// Sends one "put" and drops the first four characters of the trimmed reply, which leaves
        /// the placed object's name. A reply shorter than four characters throws.
        /// </summary>
        private static string Put(Example.Host host, string what)
        {
            return host.Run("put " + what).Trim().Substring(4);
        }

        /// <summary>
        /// Takes the name as a regex fragment, so a name with brackets must be passed escaped.
        /// Parses the x after " at " in the invariant culture. With no match the empty text fails
        /// to parse and throws.
        /// </summary>
        private static float X(string screen, string name)
        {
            return float.Parse(Regex.Match(screen, name + @" at ([-0-9.]+),").Groups[1].Value, CultureInfo.InvariantCulture);
        }

        [Fact]
        public void AnEnemyTakesItsNextDirectionAtEachStopAndCatchesTheHero()
        {
            Example.Host host = Play.InLevel();
            // A stop at -6,4, on the enemy's way, that allows Up.
            Put(host, "StopLogic -6 4 CanMoveUp=true");
            string enemy = Put(host, "EnemyRunLogic -6 0 Directions=Right,Up Speed=4");
            // The enemy runs Right from -6,0 to that stop and takes its next direction, Up, there.
            // It then goes past x -7 with y kept at 4.
            string screen = host.Run("wait 1.5", "show");
            Assert.Contains(enemy + " at -", screen);
            // The x is printed back in the invariant form so the match finds the exact line ending
            // in ",4".
            Assert.True(X(screen, enemy) < -7 && screen.Contains(enemy + " at " + X(screen, enemy).ToString(CultureInfo.InvariantCulture) + ",4\n"));

            // An enemy running Up from 4,6 meets the hero standing at 0,6, and the level is lost
            // as caught.
            Put(host, "EnemyRunLogic 4 6 Directions=Up Speed=3");
            Assert.Contains("text DescTxt: пойман", host.Run("wait 1.5", "show"));
        }

        [Fact]
        public void AnimatedThingsStandStillWhileTheGameIsPaused()
        {
            Example.Host host = Play.InLevel();
            string fiend = Put(host, "FiendLogic 2 2");
            string enemy = Put(host, "EnemyRunLogic -6 0 Directions=Right");
            // "back" pauses the level: both animators show stopped, and the enemy's x does not
            // change over a paused second. A second "back" starts them again.
            string paused = host.Run("back", "show");
            Assert.Contains("anim " + fiend + ": stopped", paused);
            Assert.Contains("anim " + enemy + ": stopped", paused);
            Assert.Equal(X(paused, enemy), X(host.Run("wait 1", "show"), enemy));
            Assert.DoesNotContain(": stopped", host.Run("back", "show"));
        }

        [Fact]
        public void FireBurnsTheHeroAndTheLevelIsLostOnce()
        {
            Example.Host host = Play.InLevel();
            // Fire at 0,3 burns the hero. The enemy heading for the same row arrives later, yet
            // only one life is lost, 5 to 4.
            string fire = Put(host, "StaticFireLogic 0 3");
            Put(host, "EnemyRunLogic 6 3 Directions=Up Speed=5");
            string screen = host.Run("wait 2", "show");
            Assert.Contains("anim " + fire + ": last Fire", screen);
            Assert.Contains("text DescTxt: в ловушке", screen);
            Assert.Contains("anim HeroPref(Clone): LoseBad", screen);
            Assert.Equal(4, PlayerPrefs.GetInt("Lives", -1));
        }

        [Fact]
        public void ThornsAreDeadlyOnlyWhileSnapped()
        {
            Example.Host host = Play.InLevel();
            // With offset 0 and a 3-second period, the thorns are down when the hero crosses 0,3
            // in the first second. They have snapped by 3.5 seconds.
            string thorns = Put(host, "TrapHlopLogic 0 3 TimeStartOffset=0 TimeToHlop=3");
            string passed = host.Run("wait 1", "show");
            Assert.DoesNotContain("Поражение", passed);
            Assert.DoesNotContain("anim " + thorns, passed);
            Assert.Contains("anim " + thorns + ": last Fire", host.Run("wait 2.5", "show"));

            host = Play.InLevel();
            // With both times at 0.02, the thorns snap while the hero is on them.
            Put(host, "TrapHlopLogic 0 3 TimeStartOffset=0.02 TimeToHlop=0.02");
            Assert.Contains("text DescTxt: в ловушке", host.Run("wait 1", "show"));
        }

        [Fact]
        public void AStarterSendsStonesThatRollAfterASecondAndKill()
        {
            Example.Host host = Play.InLevel();
            // The starter at -4,6 rolls its stones Down, toward positive x, onto the hero's stop.
            Put(host, "RollstoneStarterLogic -4 6 RollDir=Down PreStartTime=0.2 TimeStart=0.5");
            string waiting = host.Run("wait 0.8", "show");
            // At 0.8 seconds a stone waits just below the starter, under the Enemies object, and
            // its rolling sound has not played yet.
            Assert.Contains("RollstoneLogic rollstonePref(Clone) at -3.7,6", waiting);
            Assert.DoesNotContain("AudioRollStartCollected", waiting);
            Assert.Same(GameObject.Find("Enemies").transform, GameObject.Find("rollstonePref(Clone)").transform.parent);

            // Once the stone rolls, with its sound, it reaches the hero at 0,6.
            string hit = host.Run("wait 1.5", "show");
            Assert.Contains("sound AudioRollStartCollected", hit);
            Assert.Contains("text DescTxt: в ловушке", hit);
        }

        [Fact]
        public void AnIdleStarterStopsTheStonesThatReachIt()
        {
            Example.Host host = Play.InLevel();
            // A stone sent Down from -4,2 after 3 seconds meets the idle starter at 4,2 and stops
            // between x 4 and 5.
            Put(host, "RollstoneStarterLogic -4 2 RollDir=Down TimeStart=3");
            Put(host, "RollstoneStarterLogic 4 2 RollDir=Idle");
            float stoppedAt = X(host.Run("wait 5.5", "show"), "rollstonePref\\(Clone\\)");
            Assert.InRange(stoppedAt, 4f, 5f);
            // 1.3 seconds later that stone is gone: only one stone is left, and it waits at
            // -3.7,2.
            string later = host.Run("wait 1.3", "show");
            Assert.Single(Regex.Matches(later, "rollstonePref"));
            Assert.Contains("rollstonePref(Clone) at -3.7,2", later);
        }

        [Fact]
        public void AButtonOpensADoorForItsTimeAndTheHeroPasses()
        {
            Example.Host host = Play.InLevel();
            // Opening the door at 0,7 adds Right to the ways that StopLogic_4 at 0,6 allows.
            string door = Put(host, "DoorLogic 0 7 CheckpointRef1=StopLogic_4 Checkpoint1DirOpen=Right");
            // The hero presses the button at 0,3 as it runs over it, which holds the door open for
            // 2 seconds. The hero then turns Right at 0,6 and keeps running.
            Put(host, "GroundButtonLogic 0 3 Door1Ref=" + door + " Door1Times=2");
            string open = host.Run("wait 0.3", "show");
            Assert.Contains(door + " at 0,7 open", open);
            Assert.Contains("sound AudioButtonTap", open);
            Assert.Contains("StopLogic_4 at 0,6 allows Right,Down,Left", open);
            Assert.Contains("anim HeroPref(Clone): Running", host.Run("wait 0.5", "show"));

            // After the 2 seconds the door closes and Right is taken away again.
            string closed = host.Run("wait 2", "show");
            Assert.Contains(door + " at 0,7 closed", closed);
            Assert.Contains("StopLogic_4 at 0,6 allows Down,Left", closed);

            // A door's stop point on a key lets the waiting hero go once the door opens
            host = Play.NewGame(0);
            host.Run("click MainController.GoToMap", "click MapController.PlayLevel");
            // This stop at 0,2 is placed with no ways allowed. The door adds Right to it once the
            // enemy, running Down from -8,0, presses the button at -4,0.
            string stop = Put(host, "StopLogic 0 2");
            string keyDoor = Put(host, "DoorLogic 0 2.5 CheckpointRef1=" + stop + " Checkpoint1DirOpen=Right");
            Put(host, "GroundButtonLogic -4 0 Door1Ref=" + keyDoor + " Door1Times=1");
            Put(host, "EnemyRunLogic -8 0 Directions=Down Speed=4");
            // After both waits the door stands open and the hero has gone on to 0,5.
            string passed = host.Run("wait 1.7", "wait 1", "show");
            Assert.Contains(keyDoor + " at 0,2.5 open", passed);
            Assert.Contains("HeroMan HeroPref(Clone) at 0,5\n", passed);
        }

        [Fact]
        public void PausedTimeKeepsADoorOpenThenItClosesAndHoldsTheHero()
        {
            Example.Host host = Play.InLevel();
            string door = Put(host, "DoorLogic 0 7 CheckpointRef1=StopLogic_4 Checkpoint1DirOpen=Right");
            // The button at 0,1 opens the door for 0.3 seconds. The level is paused for a second
            // while the door is open, and the door is still open when play resumes.
            Put(host, "GroundButtonLogic 0 1 Door1Ref=" + door + " Door1Times=0.3");
            Assert.Contains(door + " at 0,7 open", host.Run("back", "wait 1", "back", "show"));

            // Its time then runs out and the door closes. Right is gone from the stop at 0,6, so
            // the hero is held there.
            string held = host.Run("wait 1", "show");
            Assert.Contains(door + " at 0,7 closed", held);
            Assert.Contains("HeroMan HeroPref(Clone) at 0,6", held);
        }

        [Fact]
        public void AnEnemyOpensAndClosesTheBuildersDoorOnBothItsStops()
        {
            Example.Host host = Play.InLevel();
            // Two Ups and a Right move the marker to -4,2. A vertical door placed there starts
            // closed, with a stop point on each side, at -2,2 and -6,2, that allows no way.
            string built = host.Run("click ObjectBuilderScript.ChangePositionUp", "click ObjectBuilderScript.ChangePositionUp",
                "click ObjectBuilderScript.ChangePositionRight", "click ObjectBuilderScript.PlaceDoorVert", "show");
            string door = Regex.Match(built, @"DoorLogic (Door_\d+) at -4,2 closed").Groups[1].Value;
            Assert.Matches(@"StopPoint_\d+ at -2,2 allows \n", built);
            Assert.Matches(@"StopPoint_\d+ at -6,2 allows \n", built);

            // The enemy runs Right from -8,-2 over the button at -8,0, which opens the door for 5
            // seconds.
            Put(host, "GroundButtonLogic -8 0 Door1Ref=" + door + " Door1Times=5");
            Put(host, "EnemyRunLogic -8 -2 Directions=Right Speed=5");
            string open = host.Run("wait 0.5", "show");
            Assert.Contains(door + " at -4,2 open", open);
            // While the door is open, each stop allows the way through it: Up from -2,2 and Down
            // from -6,2.
            Assert.Matches(@"StopPoint_\d+ at -2,2 allows Up\n", open);
            Assert.Matches(@"StopPoint_\d+ at -6,2 allows Down\n", open);

            // Running on, the enemy presses a second button at -8,3 that closes the door, and the
            // stop at -2,2 again allows nothing.
            Put(host, "GroundButtonLogic -8 3 Door1Ref=" + door + " Door1OnClose=true");
            string closed = host.Run("wait 0.6", "show");
            Assert.Contains(door + " at -4,2 closed", closed);
            Assert.Matches(@"StopPoint_\d+ at -2,2 allows \n", closed);
        }

        [Fact]
        public void AJumperThrowsTheHeroItsWay()
        {
            Example.Host host = Play.InLevel();
            // The jumper at 0,4 throws the hero Up, toward negative x, with its jump animation and
            // sound, and the arrows return to Idle.
            Put(host, "JumperLogic 0 4 JumpDir=Up");
            string screen = host.Run("wait 0.4", "show");
            Assert.Contains("sound AudioJumpYo", screen);
            Assert.Contains("anim Arrows: last Idle", screen);
            Assert.Contains("anim HeroPref(Clone): Jump", screen);
            Assert.True(X(screen, "HeroMan HeroPref\\(Clone\\)") < -1);
        }

        [Fact]
        public void AJumpButtonTurnsItsJumperWhichDoesNotThrowWhileTurning()
        {
            Example.Host host = Play.InLevel();
            string jumper = Put(host, "JumperLogic 0 4 JumpDir=Up");
            // The button at 0,2 is pressed first and turns the jumper Down. While the jumper
            // turns, the hero passes it and reaches 0,6.
            string button = Put(host, "ButtonJumpLogic 0 2 Jumper1=" + jumper + " Jumper1Dir=Down");
            string passed = host.Run("wait 1", "show");
            Assert.Contains("HeroMan HeroPref(Clone) at 0,6", passed);
            Assert.Contains("anim " + button + ": last Click", passed);

            // Running Left, back over the jumper that now faces Down, the hero is thrown toward
            // positive x.
            string thrown = host.Run("key Left", "wait 0.5", "show");
            Assert.True(X(thrown, "HeroMan HeroPref\\(Clone\\)") > 1);
            Assert.Contains("sound AudioJumpYo", thrown);
        }

        [Fact]
        public void PrizesAddTimeAndCoinsFloatAway()
        {
            Example.Host host = Play.InLevel();
            // The coin at 0,3 and the prize at 0,2 are both picked up within 0.3 seconds, and the
            // prize adds 15 seconds to the clock.
            string coin = Put(host, "MoneyLogic 0 3");
            Put(host, "PrizeTimeLogic 0 2 AddTime=Second15");
            string screen = host.Run("wait 0.3", "show");
            Assert.Contains("image PrizeTime15Txt", screen);
            Assert.Contains("anim Timer: last Prize", screen);
            Assert.Contains("sound AudioTimeCollected", screen);
            Assert.Contains("text TimeTxt: 55", screen);
            Assert.Contains("anim " + coin + ": last Float", screen);

            // 1.2 seconds later the prize label and the coin are gone.
            string later = host.Run("wait 1.2", "show");
            Assert.DoesNotContain("PrizeTime15Txt", later);
            Assert.DoesNotContain(coin, later);
        }

        [Fact]
        public void TheBuilderPlacesItsPiecesAtTheMarker()
        {
            Example.Host host = Play.InLevel();
            // Down then Left moves the marker from 0,0 to 2,-2, since Down adds 2 to x and Left
            // takes 2 from y.
            string screen = host.Run("click ObjectBuilderScript.ChangePositionDown", "click ObjectBuilderScript.ChangePositionLeft",
                "click ObjectBuilderScript.LobNone", "click ObjectBuilderScript.LobDirectHorizontal", "click ObjectBuilderScript.LobDirectVertical",
                "click ObjectBuilderScript.PlaceJumper", "click ObjectBuilderScript.PlaceThorns",
                "click ObjectBuilderScript.PlaceDoorButton", "click ObjectBuilderScript.PlaceJumperButton", "show");
            Assert.Contains("MarkerPointer Marker at 2,-2", screen);
            Assert.Contains("tile LobNonePref(Clone) at 2,-2", screen);
            // Both straight tiles land on the same spot, and none of these pieces brings a stop
            // point.
            Assert.Equal(2, Regex.Matches(screen, @"tile LobDirectPref\(Clone\) at 2,-2").Count);
            Assert.DoesNotContain("StopPoint", screen);
            Assert.Matches(@"JumperLogic Jumper_\d+ at 2,-2", screen);
            Assert.Matches(@"TrapHlopLogic Thorns_\d+ at 2,-2", screen);
            Assert.Matches(@"GroundButtonLogic BtnDoor_\d+ at 2,-2", screen);
            Assert.Matches(@"ButtonJumpLogic BtnJumper_\d+ at 2,-2", screen);
        }

        [Fact]
        public void EveryTurnTileGetsAStopPointThatFitsIt()
        {
            Example.Host host = Play.InLevel();
            string[] tiles = { "LobFour Up,Right,Down,Left", "LobRightDown Right,Down", "LobUpRight Up,Right", "LobUpLeft Up,Left",
                "LobLeftDown Down,Left", "LobCrossUp Up,Right,Left", "LobCrossRight Up,Right,Down", "LobCrossDown Right,Down,Left",
                "LobCrossLeft Up,Down,Left", "LobStopUp Down", "LobStopRight Left", "LobStopDown Up", "LobStopLeft Right" };
            // Each step moves the marker Down by 2 before placing, so tile i sits at x = 2i + 2.
            // The first is at 2,0 and the thirteenth, LobStopLeft, at 26,0. Each tile's stop point
            // allows just the ways listed for it.
            for (int i = 0; i < tiles.Length; i++)
            {
                string[] tile = tiles[i].Split(' ');
                string screen = host.Run("click ObjectBuilderScript.ChangePositionDown", "click ObjectBuilderScript." + tile[0], "show");
                Assert.Matches(@"StopPoint_\d+ at " + (2 * i + 2) + ",0 allows " + tile[1] + "\n", screen);
            }
        }

        [Fact]
        public void AStopPointTheBuilderPlacedTurnsTheHero()
        {
            Example.Host host = Play.InLevel();
            // Two Rights put the marker at 0,4, on the hero's path. The UpRight tile gives a stop
            // there that allows Up, so the asked Up turns the hero toward negative x at y 4.
            string screen = host.Run("click ObjectBuilderScript.ChangePositionRight", "click ObjectBuilderScript.ChangePositionRight",
                "click ObjectBuilderScript.LobUpRight", "key Up", "wait 1", "show");
            Assert.Matches(@"HeroMan HeroPref\(Clone\) at -[0-9.]+,4\n", screen);
        }
    }
}
