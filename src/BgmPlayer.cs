using UnityEngine;

public class BgmPlayer : MonoBehaviour
{
    public bool playOnStart = true;
    // Start is called before the first frame update
    void Start()
    {
        AudioSceneController tAudioCs = AudioSceneController.instance;
        if (playOnStart)
        {
            tAudioCs.playBgmAudioScene();
        }
        else
        {
            tAudioCs.stopAudioScene();
        }
    }
}
