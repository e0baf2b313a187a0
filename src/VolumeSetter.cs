using UnityEngine;

public class VolumeSetter : MonoBehaviour
{
    [SerializeField] private AudioSource music;

    public void SetVolume(float volume)
    {
        AudioListener.volume = volume;
    }

    public void SetMusicVolume(float volume)
    {
        music.volume = volume;
    }
}
