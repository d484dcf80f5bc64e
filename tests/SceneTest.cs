using System;
using System.IO;
using UnityEngine;
using Xunit;

// A test of the game's scenes as the host builds them, on the server stand-in: a fresh save
// folder, the data tables as shipped, the engine reset and its screen captured.
public abstract class SceneTest : IDisposable
{
    readonly string m_dir;
    protected readonly StringWriter m_screen = new StringWriter();
    int m_read = 0;

    protected SceneTest()
    {
        m_dir = Path.Combine(Path.GetTempPath(), GetType().Name + "-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(m_dir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", m_dir);
        DB_Level.InitializeDB();
        DB_Card.InitializeDB();
        EngineHost.Reset();
        Scenes.RegisterAll();
        EngineHost.Output = m_screen;
        MainGameRoot.s_gameData = null;
        MainGameRoot.SetPlayerData(null);
    }

    public void Dispose()
    {
        EngineHost.Reset();
        EngineHost.Output = Console.Out;
        MainGameRoot.s_gameData = null;
        MainGameRoot.s_recoverStep = null;
        MainGameRoot.SetPlayerData(null);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
        DB_Level.InitializeDB();
        Directory.Delete(m_dir, true);
    }

    protected string Screen { get { return m_screen.ToString(); } }

    // The screen printed since the last call.
    protected string News()
    {
        string all = m_screen.ToString();
        string news = all.Substring(m_read);
        m_read = all.Length;
        return news;
    }

    protected static void Run()
    {
        EngineHost.RunUntilIdle(60f);
    }

    protected void Click(string path)
    {
        Assert.True(EngineHost.Click(path), path + " is not there:\n" + Screen);
        Run();
    }
}
