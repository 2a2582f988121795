// Plays a scene through the example host, as `dotnet run --project example -- N < moves` does.
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    public static string Play(int scene, string moves)
    {
        StringWriter output = new StringWriter();
        // A non-zero exit code fails the test before any output is read.
        Assert.Equal(0, Example.Host.Run(scene, new StringReader(moves), output));
        return output.ToString();
    }

    public static string Moves(string name)
    {
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "Garage.csproj"))) dir = Path.GetDirectoryName(dir);
        return File.ReadAllText(Path.Combine(dir, "example", "moves", name + ".txt"));
    }
}
