using Xunit;

public class TrainerTests
{
    [Fact]
    public void ScriptHostRunsAScriptAndReportsAFailingOne()
    {
        // A failing script is logged to the session log: in a temporary folder, not the user's.
        string userFolder = App.SessionState.logFolder;
        App.SessionState.logFolder = Directory.CreateTempSubdirectory().FullName;
        try
        {
            using var host = new LuaScriptHost();
            Assert.True(host.RunScript("x = 40 + 2", SymbolMode.Default));
            Assert.True(host.RunScript("assert(x == 42)", SymbolMode.Default));
            Assert.False(host.RunScript("error('no game')", SymbolMode.Default));
            Assert.False(host.RunScript("if then", SymbolMode.Default));
            Assert.Contains("no game", File.ReadAllText(App.SessionState.LogPath));
        }
        finally
        {
            Directory.Delete(App.SessionState.logFolder, true);
            App.SessionState.logFolder = userFolder;
        }
    }
}

public class OfflineTrainerTests
{
    [Fact]
    public void NameAndIdAreReadFromTheBlockAfterTheLastMarker()
    {
        static byte[] Slot(string text)
        {
            // Fields are 64-byte slots padded with spaces.
            return System.Text.Encoding.UTF8.GetBytes(text.PadRight(64));
        }
        var marker = App.SessionState.StubName;
        var bytes = new List<byte>(new byte[] { 1, 2, 3 });
        bytes.AddRange(marker);
        bytes.AddRange(new byte[39]);
        bytes.AddRange(Slot("Some Game"));
        bytes.AddRange(Slot("no"));
        bytes.AddRange(Slot("4711"));
        bytes.AddRange(new byte[128]);
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".exe");
        File.WriteAllBytes(path, bytes.ToArray());
        try
        {
            var trainer = new OfflineTrainer(new FileInfo(path));
            Assert.Equal("Some Game", trainer.GameName);
            Assert.Equal("4711", trainer.trainerId);
            Assert.False(trainer.HasNoMarker);
        }
        finally
        {
            File.Delete(path);
        }
    }
}
