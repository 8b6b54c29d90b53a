using System;
using System.Collections.Generic;
using CnControls;
using UnityEngine;
using Xunit;

public class TutorialTests
{
    static string Tip() { return GameHost.Find("Tip/Text").GetComponent<UnityEngine.UI.Text>().text; }

    /// <summary>Runs the commands, then frames for the given seconds.</summary>
    static void Do(float seconds, params string[] commands)
    {
        foreach (var c in commands) GameHost.Command(c);
        GameHost.Run(seconds);
    }

    [Fact]
    public void TheFirstNewGameTeachesFromTheBoatToTheEndThenStartsGameScene()
    {
        Play.Setup();
        var failures = new List<string>();
        Action<LogType, string> listen = (type, text) => { if (type == LogType.Exception) failures.Add(text); };
        int cubeEntered = 0;
        Action cube = () => cubeEntered++;
        Debug.onLog += listen;
        TriggerScript.cubeEnter += cube;
        try
        {
            Play.Load("MainMenu", 0.1f);
            Do(12, "click NewGame");
            Assert.Equal(new[] { "TutorialEvolve" }, Engine.LoadedScenes);
            Assert.Equal("Tap the action button to interact with environment.", Tip());
            Do(8, "click Use");
            // Sliding along one axis only is not the slide taught: the lesson waits.
            Do(1.5f, "axis Vertical 1");
            Assert.Equal("Slide to move.", Tip());
            Do(0, "axis Horizontal 1", "wait 1", "axis Horizontal 0", "axis Vertical 0");
            Assert.Equal("Slide to rotate.", Tip());
            Do(0, "axis MouseTouchX 1", "axis MouseTouchY 1", "wait 0.2", "axis MouseTouchX -1", "axis MouseTouchY -1", "wait 0.2", "axis MouseTouchX 0", "axis MouseTouchY 0");

            // Walking on reaches the lion's trigger; the lion runs up and time slows until the player strikes.
            Do(12, "axis Vertical 1", "wait 3.5", "axis Vertical 0");
            Assert.Equal("Tap the enemy to attack.", Tip());
            Assert.True(Time.timeScale < 0.05f);
            Do(0, "tap 640 360");
            Assert.Equal(1, Time.timeScale);

            // The cave: crouching at its mouth, then the cube, whose description must be closed.
            Do(8, "wait 1");
            Assert.Equal("It seems there is a cave ahead!", Tip());
            // A cube-enter trigger before the cube raises its event.
            var trigger = Kit.Obj("CubeEnter", null, new Vector3(0, 1, 38)).AddComponent<BoxCollider>();
            trigger.size = new Vector3(60, 4, 2);
            trigger.isTrigger = true;
            Kit.Add<TriggerScript>(trigger.gameObject, "type", TriggerScript.TriggerType.CubeEnter);
            Do(0.2f, "axis Vertical 1", "wait 9", "axis Vertical 0");
            Assert.Equal("Take the cube.", Tip());
            Assert.Equal(1, cubeEntered);
            Do(0, "click Use");
            Assert.Equal("Take the cube.", Tip());
            Do(1, "click ItemDescription/Close");
            Assert.Equal("Leave the cave and come to the boat.", Tip());

            // Back to the boat: turn round, walk to the bay, board; the stats stayed full all along.
            Do(0, "axis MouseTouchX 1", "wait 1.7", "axis MouseTouchX 0", "axis Vertical 1", "wait 12.3", "axis Vertical 0", "click Use");
            Assert.Equal("Leave this island.", Tip());
            var stats = PlayerStats.instance;
            Assert.Equal(new[] { PlayerStats.maxHealth, PlayerStats.maxEat, PlayerStats.maxWater, PlayerStats.maxWarmLevel },
                new[] { stats.health_Level, stats.eat_Level, stats.water_Level, stats.warm_Level });
            Assert.Empty(failures);

            // Out at sea the end trigger stores the tutorial as done and starts a new game.
            Do(12, "axis Vertical -1");
            Assert.Equal(new[] { "GameScene", "HighLocation" }, Engine.LoadedScenes);
            Assert.True(PlayerPrefs.HasKey("Tutorial"));
            Assert.True(MySingleton.isNewGame);
        }
        finally
        {
            Debug.onLog -= listen;
            TriggerScript.cubeEnter -= cube;
            foreach (var axis in new[] { "Horizontal", "Vertical", "MouseTouchX", "MouseTouchY" }) CnInputManager.SetAxis(axis, 0);
        }
    }
}
