using UnityEngine;

/// <summary>
/// Plays the engine sound unless paused; clearing pause lets Update start it again.
/// </summary>
public class EngineSound : MonoBehaviour
{
    public bool pause;
    [SerializeField] private AudioSource engine;

    void Update()
    {
        if (!pause && !engine.isPlaying)
        {
            engine.Play();
        }
    }

    public void PauseSound()
    {
        engine.Pause();
    }
}
