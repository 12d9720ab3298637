using UnityEngine;

public class AudioController : MonoBehaviour
{
    public static AudioController instance;

    public AudioSource audioSource;

    public AudioClip[] audioClips;
    // Start is called before the first frame update

    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void playSfxAudio(int audioIndex)
    {
        AudioSceneController.instance.playSfxAudioScene(audioClips[audioIndex]);
    }
}
