using UnityEngine;

public class Sounds : MonoBehaviour
{
    public AudioSource Source;
    public AudioClip Beep, Go, GameLose;
    /// <summary>
    /// The countdown: a beep for 3, 2 and 1, and the go sound for 0.
    /// </summary>
    public void Play_Go(int Count)
    {
        if (Count > 0)
            Source.PlayOneShot(Beep);
        else
            Source.PlayOneShot(Go);
    }
    public void Play_GameLose()
    {
        Source.PlayOneShot(GameLose);
    }
}
