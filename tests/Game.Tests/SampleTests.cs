/*
 * Checks two UI helpers. The phone validator must echo each accepted digit while building a
 * formatted number, and must return char 0 for a letter without changing the text. The dropdown
 * text must show both values, or an error for index -1.
 */
using TMPro;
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
        Assert.Equal("Error: Please make a selection", Program.Dropdown(2, -1));
        Assert.Equal("Selected values:\n2 - 0", Program.Dropdown(2, 0));
    }
}
