/*
 * Shows a timed notice text in the shop and hides it again after a delay.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ShopNoticePanel : MonoBehaviour
{
    public GameObject mainPanel;
    public Text noticeText;
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Must be run with StartCoroutine; overlapping runs share the panel, so an earlier run can
    /// hide a later notice early.
    /// </summary>
    public IEnumerator showNotice(string newNotice, float showTime)
    {
        noticeText.text = newNotice;
        mainPanel.SetActive(true);
        yield return new WaitForSeconds(showTime);
        mainPanel.SetActive(false);
    }
}
