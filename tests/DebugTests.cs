using System;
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
        XmlUtility.SeializeWithUtf8(xml, new PlayerStatus { Level = 4, Experience = 321 });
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
    public void EnemyDebugButtonsSwitchPlayAndMakeFormations()
    {
        EnemyDebug debug = Place<EnemyDebug>("Prefabs/Debug/EnemyDebug");
        debug.Formation = Formation;
        host.Run(HostConsole.FrameTime);
        Assert.True(GameStateScript.IsPlay());

        host.Execute("gui GameStart = True");
        Assert.True(GameStateScript.IsGameOver());
        host.Execute("gui GameStart = False");
        Assert.True(GameStateScript.IsPlay());

        host.Execute("gui 2");
        FormationScript.FormationKind farm = Formation.Farm.Single(f => f.Position.Any(g => g.name == "Enemy10(Clone)" && g.transform.parent == null));
        FormationScript.FormationKind model = Formation.Model.Single(m => m.Position.Contains(farm.Position[0].GetComponent<MonsterScript>().Control.Target));
        Assert.Equal(model.Position.Count, farm.Position.Count);
        for (int i = 0; i < farm.Position.Count; i++)
        {
            MonsterScript enemy = farm.Position[i].GetComponent<MonsterScript>();
            Assert.Equal(model.Position[i], enemy.Control.Target);
            Assert.Same(farm, enemy.Unit.Farm);
            Assert.Equal(MonsterScript.StateKind.WarmUp, enemy.Control.State);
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
