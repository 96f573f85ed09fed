/*
 * Checks of the scrolling stage: background wrap, rising items, tile rows around the camera,
 * hazards, enemies and platforms, driven by Game's commands and read back from Engine's objects
 * and components.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Tilemaps;
using Xunit;

public class StageTests
{
    /// <summary>
    /// Items are found by their ItemMoving component, since their names differ by length.
    /// </summary>
    static GameObject[] Items()
    {
        return Engine.Objects.Where(o => o.GetComponent<ItemMoving>() != null).ToArray();
    }

    [Fact]
    public void BackgroundWrapsAndItemsSpawnRiseAndVanish()
    {
        Game.Play();
        Game.Do("move BackGround 0 8.62", "wait 0.1");
        Assert.InRange(Game.Find("BackGround").transform.position.y, -17.53f, -17.3f);
        GameObject first = Items().Single();
        float y = first.transform.position.y;
        Game.Do("wait 1.7");
        // Items rise 1.8 units a second, so after 1.7 s one is 3.06 higher, give or take 0.05.
        Assert.Equal(y + 1.8f * 1.7f, first.transform.position.y, 0.05f);
        Assert.Equal(2, Items().Length);
        foreach (GameObject item in Items())
        {
            // Each length has its own x limit: 4.84 for length4, 5.35 for length3 and 5.84
            // otherwise.
            float range = item.name.Contains("length4") ? 4.84f : item.name.Contains("length3") ? 5.35f : 5.84f;
            Assert.InRange(item.transform.position.x, -range, range);
        }
        Game.Do("wait 6");
        // The stub's == is true for a destroyed object, so this checks the item was destroyed
        // within 6 s.
        Assert.True(first == null);
    }

    [Fact]
    public void TilesAreLaidBelowTheCameraAndClearedAboveIt()
    {
        string screen = Game.Play();
        Tilemap ground = Game.Find("Ground").GetComponent<Tilemap>();
        Assert.Contains("live Torch(Clone) x8", screen);
        Assert.Contains("live ScoreTrigger(Clone) x2", screen);
        Assert.NotNull(ground.GetTile(new Vector3Int(-11, -7, 0)));
        Assert.NotNull(ground.GetTile(new Vector3Int(10, -7, 0)));
        Assert.NotNull(Game.Find("BackTiles").GetComponent<Tilemap>().GetTile(new Vector3Int(-7, -7, 0)));
        GameObject firstTrigger = Game.Find("ScoreTrigger(Clone)");
        // Dropping the camera 20 units lays the row at y -27 and clears the row at -7 along with
        // the first score trigger, while a new trigger appears below -20.
        Game.Do("move Main Camera 0 -20", "wait 1");
        Assert.NotNull(ground.GetTile(new Vector3Int(-11, -27, 0)));
        Assert.Null(ground.GetTile(new Vector3Int(-11, -7, 0)));
        Assert.True(firstTrigger == null);
        Assert.Contains(Engine.Objects, o => o.name == "ScoreTrigger(Clone)" && o.transform.position.y < -20f);
    }

    [Fact]
    public void HazardsHurtTheBodyOncePerHitboxAndTheScreenEdgesKill()
    {
        Game.Play();
        string screen = Game.Do("touch Spike");
        Assert.Contains("text HealthText: 4/5", screen);
        // The renderer is off after a hit; a retouch right after leaving does no damage, one after
        // 1 s does, and the renderer is back 1 s after that.
        Assert.False(Game.Find("Player").GetComponent<Renderer>().enabled);
        Assert.Contains("text HealthText: 4/5", Game.Do("leave Spike", "touch Spike"));
        Assert.Contains("text HealthText: 3/5", Game.Do("leave Spike", "wait 1", "touch Spike"));
        Game.Do("wait 1");
        Assert.True(Game.Find("Player").GetComponent<Renderer>().enabled);
        // Moving 6 up past the top edge takes all health and ends the game.
        screen = Game.Do("move Player 0 6", "wait 0.1");
        Assert.Contains("text HealthText: 0/5", screen);
        Assert.Contains("panel GameOver", screen);
    }

    [Fact]
    public void FromLevelThreeBatsAndSnakesComeChaseOrPatrolAndHurt()
    {
        Game.Play();
        Game.Score(10);
        GameObject bat = Game.WaitFor("Bat(Clone)");
        Assert.Equal(8f, Math.Abs(bat.transform.position.x));
        Vector3 start = bat.transform.position;
        // The player is put one unit in from the bat toward the middle and one up; the bat must
        // then move more than about 0.32 units (square 0.1) in 0.2 s.
        Game.Do($"move Player {start.x - Math.Sign(start.x)} {start.y + 1f}", "wait 0.2");
        Assert.True((bat.transform.position - start).sqrMagnitude > 0.1f);
        Game.Do("touch Bat(Clone)", "move Player 0 -3", "wait 1");
        Assert.Equal(4, HealthBar.healthCurrent);
        GameObject snake = Game.WaitFor("SnakeBody");
        float facing = snake.transform.eulerAngles.y;
        Game.Do("wait 2.5");
        Assert.NotEqual(facing, snake.transform.eulerAngles.y);
        int health = HealthBar.healthCurrent;
        Game.Do("touch SnakeBody");
        Assert.Equal(health - 1, HealthBar.healthCurrent);
        // Once the player is dead the bat stays put over half a second.
        Game.Do("move Player 0 -7", "wait 1.1");
        Vector3 left = bat.transform.position;
        Game.Do("wait 0.5");
        Assert.Equal(left, bat.transform.position);
        Game.Do("move Main Camera 0 -200", "wait 3");
        Assert.Contains(Engine.Objects, o => o.name == "Bat(Clone)" && o.transform.position.y < -20f);
    }

    [Fact]
    public void MovingPlatformsTravelAndCarryAndTrapPlatformsCollapse()
    {
        Game.Play();
        Game.Score(10);
        Transform platform = Game.WaitFor("Platform").transform;
        Transform holder = platform.parent;
        Game.Do("wait 1.2");
        // At 1.2 s and 1.4 s the platform rests 2 right of its holder; a second after the touch it
        // is back left of 1.5, carrying the player.
        Assert.Equal(holder.position.x + 2f, platform.position.x, 0.01f);
        Game.Do("wait 0.2");
        Assert.Equal(holder.position.x + 2f, platform.position.x, 0.01f);
        Game.Do("touch Platform");
        Transform player = Game.Find("Player").transform;
        Assert.Equal(platform, player.parent);
        Game.Do("wait 1");
        Assert.True(platform.position.x < holder.position.x + 1.5f);
        Game.Do("leave Platform");
        Assert.Null(player.parent);
        GameObject trap = Game.WaitFor("TrapPlatform(Clone)");
        // A touched trap sets Collapse, loses its collider by 0.6 s and is destroyed 0.5 s later.
        Game.Do("touch TrapPlatform(Clone)");
        Assert.True(trap.GetComponent<Animator>().GetBool("Collapse"));
        Game.Do("wait 0.6");
        Assert.False(trap.GetComponent<BoxCollider2D>().enabled);
        Game.Do("wait 0.5");
        Assert.True(trap == null);
    }
}
