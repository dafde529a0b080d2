using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The debug behaviours placed in the game scene from their views (Prefabs/Debug/*), the scene references set as in
// the inspector, and driven by the host's lines.
[Collection("engine")]
public sealed class DebugTests : IDisposable
{
    private readonly HostConsole host = new HostConsole(TextWriter.Null);

    public DebugTests()
    {
        host.Start("game");
    }

    public void Dispose()
    {
        Engine.Reset();
    }

    private static T Place<T>(string view) where T : Component
    {
        var placed = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(view));
        return placed.GetComponent<T>();
    }

    private static FormationScript Formation => GameObject.Find("Formation").GetComponent<FormationScript>();

    [Fact]
    public void DebugFileReadsThePlayerXmlOfDataPath()
    {
        string xml = Path.Combine(Application.dataPath, "player.xml");
        XmlUtility.SerializeWithUtf8(xml, new PlayerStatus { Level = 4, Experience = 321 });
        DebugFile debug = Place<DebugFile>("Prefabs/Debug/DebugFile");
        host.Run(HostConsole.FrameTime);
        Assert.Equal(4, debug.Player.Level);
        Assert.Equal(321, debug.Player.Experience);

        File.WriteAllText(xml, "not xml");
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            debug = Place<DebugFile>("Prefabs/Debug/DebugFile");
            host.Run(HostConsole.FrameTime);
        }
        finally
        {
            Console.SetOut(console);
            File.Delete(xml);
        }
        Assert.Null(debug.Player);
        Assert.Contains("null desu", log.ToString());
    }

    [Fact]
    public void EnemyDebugButtonsPlaceEnemiesThatFlyToTheirPlacesAndShootAtTheirInterval()
    {
        // The scene's own waves stay off and the player out of play: all enemies and enemy fire are the placed ones'.
        Common.GameCanvas.Windows.Main.StopAllCoroutines();
        Common.GameCanvas.Monster.Player.gameObject.SetActive(false);
        UnityEngine.Random.seed = 3;   // after GameCanvasController.Start seeded from the clock
        EnemyDebug debug = Place<EnemyDebug>("Prefabs/Debug/EnemyDebug");
        debug.Formation = Formation;
        host.Run(HostConsole.FrameTime);
        Assert.True(GameStateScript.IsPlay());

        for (int button = 1; button <= 10; button++)
        {
            host.Execute("gui " + button);
            MonsterScript[] enemies = Formation.Farm.Last().Position.Select(g => g.GetComponent<MonsterScript>()).ToArray();
            Assert.All(enemies, e => Assert.Equal(debug.Enemy[button - 1].name + "(Clone)", e.name));
            GameObject[] places = enemies.Select(e => e.Control.Target).ToArray();
            var reached = new bool[enemies.Length];
            var fire = new HashSet<MonsterFireBase>(Common.GameCanvas.Container.Ammo.GetComponentsInChildren<MonsterFireBase>());
            var shots = new List<int>();   // the frames in which new enemy fire appeared
            var fired = new List<MonsterFireBase>();
            for (int frame = 0; frame < 360; frame++)
            {
                host.Run(HostConsole.FrameTime);
                for (int i = 0; i < enemies.Length; i++)
                    reached[i] |= enemies[i] != null && Vector2.Distance(enemies[i].transform.position, places[i].transform.position) < 0.35f;
                MonsterFireBase[] fresh = Common.GameCanvas.Container.Ammo.GetComponentsInChildren<MonsterFireBase>().Where(fire.Add).ToArray();
                if (fresh.Length > 0) shots.Add(frame);
                fired.AddRange(fresh);
            }
            Assert.All(reached, Assert.True);
            // every shot carries its enemy's attack
            Assert.All(fired, f => Assert.Equal(enemies[0].Status.Attack, f.Attack));
            // Fire comes in volleys, one each Interval (the enemy table's Ratio) from the first, each over well before the next.
            int interval = Mathf.RoundToInt(Common.Cache.Tables.Enemy[enemies[0].Status.Type].Ratio / HostConsole.FrameTime);
            Assert.InRange(shots.Last() - shots[0], interval - 2, 360);
            Assert.All(shots, f => Assert.InRange((f - shots[0] + 2) % interval, 0, interval - 20));
            foreach (MonsterScript enemy in enemies.Where(e => e != null)) UnityEngine.Object.Destroy(enemy.gameObject);
        }
    }

    [Fact]
    public void HormingDebugFliesToItsSlotThenSetsOff()
    {
        HormingDebug debug = Place<HormingDebug>("Prefabs/Debug/HormingDebug");
        GameObject slot = Formation.Model[0].Position[2];
        debug.Formation = Formation;
        debug.Target = slot;
        debug.State = HormingDebug.StateKind.WarmUp;
        host.Execute("wait 5");
        Assert.Equal(HormingDebug.StateKind.Ready, debug.State);
        Assert.True(Vector2.Distance(slot.transform.position, debug.transform.position) < 0.2f);

        debug.State = HormingDebug.StateKind.KickOff;
        host.Execute("wait 1");
        Assert.Same(Formation.Target, debug.Target);
        Assert.Contains(debug.State, new[] { HormingDebug.StateKind.Move, HormingDebug.StateKind.Horming });
        Assert.True(Vector2.Distance(slot.transform.position, debug.transform.position) > 1f);   // a dive or a homing run
    }
}
