/*
 * Confirmation popup: showPopup sets the title and text and opens the panel. The yes and no
 * handlers both just close it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopPopup : MonoBehaviour
{
    public GameObject mainPanel;
    public Text titleText;
    public Text descriptionText;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void showPopup(string title,string description )
    {
        titleText.text = title;
        descriptionText.text = description;
        mainPanel.SetActive(true);
    }

    public void hidePopup()
    {
        mainPanel.SetActive(false);
    }
    public void popupYes()
    {
        hidePopup();
    }
    public void popupNo()
    {
        hidePopup();
    }
}
