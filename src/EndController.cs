/*
 * Shows the menu controller's playtime and completion text on this scene's labels, and opens a web
 * page when P is pressed.
 */
using TMPro;
using UnityEngine;

public class EndController : MonoBehaviour
{
    public TextMeshPro Playtime;
    public TextMeshPro Completion;

    private void Start()
    {
        // Reads the menu singleton, so it must still exist when this scene starts.
        Playtime.text = MENU_Controller.Instance.Playtime.text;
        Completion.text = MENU_Controller.Instance.Completion.text;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            Application.OpenURL("https://forms.example/feedback");
        }
    }
}
