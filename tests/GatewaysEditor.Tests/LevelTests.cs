using System.IO;
using GatewaysEditor;
using Xunit;

namespace GatewaysEditor.Tests
{
    public class LevelTests
    {
        [Fact]
        public void SavedLevelOpensTheSame()
        {
            Level level = Editor.NewLevel();
            level.Title = "Round trip";
            string path = Path.GetTempFileName();
            level.Save(path);
            Level opened = new Level(path);
            Assert.Equal("Round trip", opened.Title);
            MemoryStream a = new MemoryStream(), b = new MemoryStream();
            level.WriteSave(a, false);
            opened.WriteSave(b, false);
            Assert.Equal(a.ToArray(), b.ToArray());
            Editor.AssertAnswered();
        }
    }
}
