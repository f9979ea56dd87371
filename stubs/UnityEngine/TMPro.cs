// A stand-in of TextMeshPro, written for this project: Unity can't run here. A text is its string;
// each change is recorded with the name of its object.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Component
    {
        string Text;

        public string text
        {
            get { return Text; }
            set
            {
                if (value != Text)
                {
                    Text = value;
                    Engine.Record("text", name, value);
                }
            }
        }
    }

    public class TextMeshPro : TMP_Text
    {
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TMP_Dropdown : Component
    {
        public int value;
    }

    public abstract class TMP_InputValidator
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
