// Starts the game: dotnet run --project example/SomaPlayer [PREFS-FILE], commands on standard input.
public static class Program
{
    public static void Main(string[] args)
    {
        var player = new Player(args.Length > 0 ? args[0] : "playerprefs.txt");
        player.Start();
        player.Run(System.Console.In);
    }
}
