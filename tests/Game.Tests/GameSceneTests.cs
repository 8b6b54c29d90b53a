/*
 * Starts a new game in survival mode (count 0) and creative mode (count 99), then checks that the
 * inventory table holds each item id from 1 to 123 once with that count, that a push on the
 * vertical axis moves the player more than three units while keeping it on the ground, and that
 * nothing logged an exception meanwhile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameSceneTests
{
    [Theory]
    [InlineData(false, 0)]
    [InlineData(true, 99)]
    public void NewGameMakesTheInventoryAndTheJoystickMovesThePlayer(bool creative, int count)
    {
        var failures = new List<string>();
        // Only exceptions are kept, so any exception logged during the game run fails the test at
        // the final Assert.Empty.
        Action<LogType, string> listen = (type, text) => { if (type == LogType.Exception) failures.Add(text); };
        Debug.onLog += listen;
        try
        {
            Play.NewGame(1, creative);
            Assert.Equal(new[] { "GameScene", "HighLocation" }, Engine.LoadedScenes);

            var rows = InventoryDB.inventoryDB._connection.Table<InventoryDB_Record>().ToList();
            // Sorted so the check does not depend on row order: ids 1 to 123, each exactly once.
            Assert.Equal(Enumerable.Range(1, 123), rows.Select(r => r.id).OrderBy(id => id));
            Assert.All(rows, r => Assert.Equal(count, r.count));

            var player = PlayerStats.instance.transform;
            Vector3 start = player.position;
            // Full stick forward for two seconds, then released and run 58 seconds more; the
            // player must have moved over 3 units and settled with y within 0.1 of 0.
            GameHost.Command("axis Vertical 1");
            GameHost.Run(2);
            GameHost.Command("axis Vertical 0");
            GameHost.Run(58);
            Assert.True((player.position - start).magnitude > 3, "moved " + (player.position - start).magnitude);
            Assert.True(Math.Abs(player.position.y) < 0.1f, "stands at " + player.position.y);
            Assert.Empty(failures);
        }
        finally
        {
            // Removed in finally so later tests do not feed this test's list.
            Debug.onLog -= listen;
        }
    }
}
