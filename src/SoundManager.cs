using UnityEngine;

public class SoundManager : SingletonMonoBehavior<SoundManager>
{
    public void PlaySound(string name)
    {
        Util.AddMissingComponent<AudioSource>(gameObject).PlayOneShot(Resources.Load<AudioClip>(name));
    }
}
