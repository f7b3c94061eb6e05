using UnityEngine;
using UnityEngine.UI;
public class DrapDoun : MonoBehaviour
{
    Dropdown m_Dropdown;

    // Start is called before the first frame update
    void Start()
    {
        //Get the Dropdown Component
        m_Dropdown = GetComponent<Dropdown>();
        //Add listener for when the value of the Dropdown changes, to take action
        m_Dropdown.onValueChanged.AddListener(delegate
        {
            DropdownValueChanged(m_Dropdown);

        });
    }

    /// <summary>
    /// Shows the first value+1 children of PanelTower and PanelWepon and hides the rest; for
    /// example, value 2 shows children 0 to 2.
    /// </summary>
    void DropdownValueChanged(Dropdown change)
    {
        //Tower
        var panelTower = transform.parent.Find("PanelTower");
        // Both panels must be siblings of this dropdown under the same parent.
        for (int i = 0; i < panelTower.childCount; i++)
        {
            if (i <= change.value)
            {
                panelTower.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                panelTower.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        //Wepon...
        var panelWepon = transform.parent.Find("PanelWepon");
        for (int i = 0; i < panelWepon.childCount; i++)
        {
            if (i <= change.value)
            {
                panelWepon.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                panelWepon.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

    }
}
