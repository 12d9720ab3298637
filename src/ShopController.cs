/*
 * Shop scene controller: Awake stores this object in a static instance so shop items reach the
 * panels through it. It also loads scenes by build index or returns to the lobby.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShopController : MonoBehaviour
{
    public static ShopController instance;
    public ShopDescPanel shopDescPanel;
    public ShopNoticePanel shopNoticePanel;

    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void moveScene(int sceneIndex)
    {
        SceneManager.LoadScene(sceneIndex);
    }

    public void goToLobby()
    {
        // The sound effect is started before the scene change is requested.
        AudioController.instance.playSfxAudio(0);
        SceneManager.LoadScene(SceneController.instance.lobby);
    }
}
