using System.IO;
using Assets.Scripts.AppData;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class SerializatorTests : EngineTest
    {
        public class Sample
        {
            public string Title;
            public int Count;
        }

        [Fact]
        public void SavesUnderPersistentDataAndReadsBack()
        {
            string path = Path.Combine(Application.persistentDataPath, "sample.xml");
            new Serializator<Sample>(path).Save(new Sample { Title = "level", Count = 3 });

            Sample loaded = new Serializator<Sample>(path).Load();

            Assert.Equal("level", loaded.Title);
            Assert.Equal(3, loaded.Count);
            Assert.Null(new Serializator<Sample>(path + ".missing").Load());
        }
    }
}
