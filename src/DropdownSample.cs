/*
 * Button handler writes both dropdowns' selected indexes to a label.
 */
using UnityEngine;
using TMPro;

public class DropdownSample : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI text;

    [SerializeField] private TMP_Dropdown dropdownWithoutPlaceholder; // Standard dropdown without placeholder

    [SerializeField] private TMP_Dropdown dropdownWithPlaceholder; // Dropdown with placeholder


    public void OnButtonClick()
    {
        // Only the placeholder dropdown is checked: values 2 and 0 print "Selected values:\n2 -
        // 0", while -1 there prints the error instead.
        text.text = dropdownWithPlaceholder.value > -1 ? "Selected values:\n" + dropdownWithoutPlaceholder.value + " - " + dropdownWithPlaceholder.value : "Error: Please make a selection";
    }
}
