using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

public class SampleTests
{
    [Fact]
    public void ThePhoneNumberValidatorFormatsDigitsAndRefusesOtherCharacters()
    {
        TMP_PhoneNumberValidator Validator = new TMP_PhoneNumberValidator();
        string Text = "";
        int Position = 0;
        foreach (char Digit in "5551234567")
        {
            Assert.Equal(Digit, Validator.Validate(ref Text, ref Position, Digit));
        }
        Assert.Equal("(555) 123-4567", Text);
        Assert.Equal((char)0, Validator.Validate(ref Text, ref Position, 'a'));
        Assert.Equal("(555) 123-4567", Text);
    }

    [Fact]
    public void TheDropdownButtonShowsBothValuesOrAnErrorWithoutASelection()
    {
        Engine.Unload();
        GameObject Sample = new GameObject("DropdownSample");
        DropdownSample Button = Sample.AddComponent<DropdownSample>();
        TextMeshProUGUI Text = Sample.AddComponent<TextMeshProUGUI>();
        TMP_Dropdown Plain = new GameObject("Plain").AddComponent<TMP_Dropdown>();
        TMP_Dropdown Placeholder = new GameObject("Placeholder").AddComponent<TMP_Dropdown>();
        // Its fields are private and serialized: set as the Inspector would.
        typeof(DropdownSample).GetField("text", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Button, Text);
        typeof(DropdownSample).GetField("dropdownWithoutPlaceholder", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Button, Plain);
        typeof(DropdownSample).GetField("dropdownWithPlaceholder", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Button, Placeholder);

        Placeholder.value = -1;
        Button.OnButtonClick();
        Assert.Equal("Error: Please make a selection", Text.text);
        Plain.value = 2;
        Placeholder.value = 0;
        Button.OnButtonClick();
        Assert.Equal("Selected values:\n2 - 0", Text.text);
    }
}
