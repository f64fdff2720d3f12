using System;
using System.Globalization;
using System.IO;
using UnityEngine;

// Base of the tests that drive the engine stand-in: a fresh world, its own PlayerPrefs folder, invariant culture.
public abstract class WorldTest : IDisposable
{
    readonly string m_DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected WorldTest()
    {
        Directory.CreateDirectory(m_DataPath);
        Environment.SetEnvironmentVariable(Application.DataPathVariable, m_DataPath);
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        EngineLoop.Reset();
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        try { Directory.Delete(m_DataPath, true); } catch (IOException) { }
    }
}
