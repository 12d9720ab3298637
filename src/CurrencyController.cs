/*
 * A singleton that holds coin and ruby counts, loaded from PlayerPrefs in Start and shown in two
 * text labels. addCurrency adds amounts and toCurrency overwrites them. Both save and refresh the
 * labels, but only after loading has finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrencyController : MonoBehaviour
{
    public static CurrencyController instance;

    public int coin;
    public int ruby;
    public Text coinText;
    public Text rubyText;

    [HideInInspector]
    public bool isLoaded;
    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        loadCurrency();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void loadCurrency()
    {
        // GetInt returns 0 for a missing key, so a first run starts with no coins or rubies.
        coin = PlayerPrefs.GetInt("coin");
        ruby = PlayerPrefs.GetInt("ruby");

        refresh();

        isLoaded = true;
    }

    public void refresh()
    {
        coinText.text = coin.ToString();
        rubyText.text = ruby.ToString();
    }

    public void saveCurrency()
    {
        PlayerPrefsController tPrefs = PlayerPrefsController.instance;
        PlayerPrefs.SetInt(tPrefs.coin, coin);
        PlayerPrefs.SetInt(tPrefs.ruby, ruby);
    }

    public void addCurrency(int coinAmount, int rubyAmount)
    {
        // Calls made before Start has loaded are ignored, so the unloaded starting values are
        // never saved.
        if (isLoaded)
        {
            coin += coinAmount;
            ruby += rubyAmount;
            saveCurrency();
            refresh();
        }
    }

    public void toCurrency(int coinAmount, int rubyAmount)
    {
        if (isLoaded)
        {
            coin = coinAmount;
            ruby = rubyAmount;
            saveCurrency();
            refresh();
        }
    }
}
