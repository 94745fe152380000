using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AssemblyCSharp.Tests
{
    /// <summary>Each test starts on an empty scene with its own save folder.</summary>
    public abstract class EngineTest : IDisposable
    {
        protected readonly string DataPath;

        protected EngineTest()
        {
            DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataPath);
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
            PlayerLoop.Reset();
        }

        public void Dispose()
        {
            PlayerLoop.Reset();
            Directory.Delete(DataPath, true);
        }
    }
}
