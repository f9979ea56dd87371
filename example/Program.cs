using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: builds the scene and plays the keys that come in on standard input. After each key,
/// or '.', it prints what the engine's stand-in recorded meanwhile.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene.Build();
        int Read;
        while ((Read = Console.In.Read()) != -1)
        {
            char Key = (char)Read;
            if ("wasdop.".IndexOf(char.ToLower(Key)) < 0)
            {
                continue;
            }
            Scene.Play(Key.ToString());
            Console.WriteLine("> " + Key);
            var Records = Engine.Records;
            foreach (string Name in Records.Where(Record => Record.Kind == "text").Select(Record => Record.Name).Distinct())
            {
                Console.WriteLine("text " + Name + ": " + Records.Last(Record => Record.Kind == "text" && Record.Name == Name).Value);
            }
            var Sounds = Records.Where(Record => Record.Kind == "sound").GroupBy(Record => Record.Name);
            if (Sounds.Any())
            {
                Console.WriteLine("sound " + string.Join(", ", Sounds.Select(Sound => Sound.Count() > 1 ? Sound.Key + " x" + Sound.Count() : Sound.Key)));
            }
            foreach (var Record in Records.Where(Record => Record.Kind != "text" && Record.Kind != "sound"))
            {
                Console.WriteLine(Record.Kind + " " + Record.Name);
            }
            Records.Clear();
        }
    }
}
