using System;

// Plays one of the game's scenes on the stand-in engine: a command a line on standard input, then
// what the screen would show.
if (args.Length != 1 || !Scenes.Load(args[0]))
{
    Console.Error.WriteLine("usage: dotnet run --project example -- menu|crane|truck");
    return 1;
}
Console.WriteLine(Scenes.Status());
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine(Scenes.Command(line) ?? Scenes.Status());
}
return 0;
