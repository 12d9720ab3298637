/*
 * Tints the banana counter icons: icons up to the current banana count are white and the rest are
 * grey.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BananaImage : MonoBehaviour
{
    public List<Image> bananaImg = new List<Image>();
    public int index;
    public bool darkMode;
    
    // Start is called before the first frame update
    void Start()
    {
    }

    public void refresh()
    {
        // Example: maxBanana 5 and bananaCount 2 give icons 0 and 1 white and icons 2 to 4 grey.
        // bananaImg needs at least maxBanana entries.
        for (int i = 0; i < GameController.instance.maxBanana; i++)
        {
            if(i + 1 > GameController.instance.bananaCount)
            {
                darkMode = true;
            }
            else
            {
                darkMode = false;
            }

            imageMode(bananaImg[i]);
        }
    }

    public void imageMode(Image img)
    {
        if (darkMode)
        {
            img.color = new Color32(171, 171, 171, 255);
            darkMode = true;
        }
        else
        {
            img.color = new Color32(255, 255, 255, 255);
            darkMode = false;
        }
    }
}
