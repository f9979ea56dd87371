/*
 * Rejects non-digit keystrokes and builds a "(555) 123-4567" mask by appending each digit, plus
 * any bracket, space or dash it needs, to the end of the text whatever the incoming caret
 * position, then moves the caret to the new end.
 */
using System;


namespace TMPro
{
    /// <summary>
    /// A Phone Number validator which generically validates input of PhoneNumberType type.
    /// </summary>
    [Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        // Custom text input validation function
        public override char Validate(ref string text, ref int pos, char ch)
        {
            UnityEngine.Debug.Log("Trying to validate...");

            // Only '0' to '9' pass. Returning char 0 rejects the keystroke.
            if (ch < '0' || ch > '9') // Allow only digits 
                return (char)0;

            int len = text.Length;

            // Only the pass where i equals the current length appends; earlier passes just
            // overwrite pos, so pos ends at the new text length.
            for (int i = 0; i < len + 1; i++)
            {
                switch (i)
                {
                    // Empty text gets the opening bracket before the digit: "" and 5 give "(5",
                    // caret 2.
                    case 0:
                        if (i == len)
                            text += "(" + ch;

                        pos = 2;
                        break;
                    case 1:
                        if (i == len)
                            text += ch;

                        pos = 2;
                        break;
                    case 2:
                        if (i == len)
                            text += ch;

                        pos = 3;
                        break;
                    // The third digit closes the area code: "(55" and 5 give "(555) ", caret 6.
                    case 3:
                        if (i == len)
                            text += ch + ") ";

                        pos = 6;
                        break;
                    // Cases 4 and 5 complete text that stops after the digits or after the
                    // bracket: "(555" or "(555)" with 1 give "(555) 1".
                    case 4:
                        if (i == len)
                            text += ") " + ch;

                        pos = 7;
                        break;
                    case 5:
                        if (i == len)
                            text += " " + ch;

                        pos = 7;
                        break;
                    case 6:
                        if (i == len)
                            text += ch;

                        pos = 7;
                        break;
                    case 7:
                        if (i == len)
                            text += ch;

                        pos = 8;
                        break;
                    // The sixth digit adds the dash: "(555) 12" and 3 give "(555) 123-", caret 10.
                    case 8:
                        if (i == len)
                            text += ch + "-";

                        pos = 10;
                        break;
                    case 9:
                        if (i == len)
                            text += "-" + ch;

                        pos = 11;
                        break;
                    case 10:
                        if (i == len)
                            text += ch;

                        pos = 11;
                        break;
                    case 11:
                        if (i == len)
                            text += ch;

                        pos = 12;
                        break;
                    case 12:
                        if (i == len)
                            text += ch;

                        pos = 13;
                        break;
                    // The tenth digit fills the mask to length 14.
                    case 13:
                        if (i == len)
                            text += ch;

                        pos = 14;
                        break;
                    // At length 14 or more nothing is appended and pos stays 14, as set by case
                    // 13.
                    default: continue;
                }
            }


            return ch; // Return the result
        }
    }
}
