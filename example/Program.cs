using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;

/// <summary>
/// The start: builds the scene and plays the keys that come in on standard input. After each key,
/// or '.', it prints what the engine's stand-in recorded meanwhile. Given arguments instead, it
/// does the part of TextMeshPro's input field or of a UI button: see README.
/// </summary>
public static class Program
{
    public static void Main(string[] Arguments)
    {
        if (Arguments.Length == 2 && Arguments[0] == "phone")
        {
            Phone(Arguments[1]);
            return;
        }
        if (Arguments.Length == 3 && Arguments[0] == "dropdown")
        {
            Console.WriteLine(Dropdown(int.Parse(Arguments[1]), int.Parse(Arguments[2])));
            return;
        }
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
            foreach (var Changed in Records.Where(Record => Record.Kind == "text" || Record.Kind == "level").GroupBy(Record => (Record.Kind, Record.Name)))
            {
                Console.WriteLine(Changed.Key.Kind + " " + Changed.Key.Name + ": " + Changed.Last().Value);
            }
            var Sounds = Records.Where(Record => Record.Kind == "sound").GroupBy(Record => Record.Name);
            if (Sounds.Any())
            {
                Console.WriteLine("sound " + string.Join(", ", Sounds.Select(Sound => Sound.Count() > 1 ? Sound.Key + " x" + Sound.Count() : Sound.Key)));
            }
            foreach (var Record in Records.Where(Record => Record.Kind != "text" && Record.Kind != "level" && Record.Kind != "sound"))
            {
                Console.WriteLine(Record.Kind + " " + Record.Name);
            }
            Records.Clear();
        }
    }

    /// <summary>Types each character into an empty field, as the input field calls its validator.</summary>
    static void Phone(string Typed)
    {
        TMP_PhoneNumberValidator Validator = new TMP_PhoneNumberValidator();
        string Text = "";
        int Position = 0;
        foreach (char Character in Typed)
        {
            Console.WriteLine(Character + ": " + (Validator.Validate(ref Text, ref Position, Character) == 0 ? "refused" : Text));
        }
    }

    /// <summary>
    /// Clicks the sample's button once, with its dropdowns at the given values, and gives its text.
    /// </summary>
    public static string Dropdown(int WithoutPlaceholder, int WithPlaceholder)
    {
        GameObject Sample = new GameObject("DropdownSample");
        DropdownSample Button = Sample.AddComponent<DropdownSample>();
        TextMeshProUGUI Text = Sample.AddComponent<TextMeshProUGUI>();
        TMP_Dropdown Plain = new GameObject("DropdownWithoutPlaceholder").AddComponent<TMP_Dropdown>();
        TMP_Dropdown Placeholder = new GameObject("DropdownWithPlaceholder").AddComponent<TMP_Dropdown>();
        Plain.value = WithoutPlaceholder;
        Placeholder.value = WithPlaceholder;
        // Its fields are private and serialized: set as the Inspector would.
        typeof(DropdownSample).GetField("text", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Button, Text);
        typeof(DropdownSample).GetField("dropdownWithoutPlaceholder", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Button, Plain);
        typeof(DropdownSample).GetField("dropdownWithPlaceholder", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Button, Placeholder);
        Button.OnButtonClick();
        return Text.text;
    }
}
