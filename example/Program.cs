// Starts the app on the stand-in phone and gives it the commands read from standard input.
using System;
using WindowsPhone;

Console.WriteLine(Device.Commands);
Console.WriteLine(Device.Launch(typeof(Battery_Saving.App).Assembly));
for (var line = Console.ReadLine(); line != null && line.Trim() != "quit"; line = Console.ReadLine())
{
    Console.WriteLine("> " + line);
    Console.WriteLine(Device.Do(line));
}
