/*
 * Plays Resources/Audio/<name> on the parent's AudioSource, adding one when the parent has none,
 * with the given loop flag and delay.
 */
using UnityEngine;

public class AudioManager : SingletonNoMono<AudioManager>
{
    public void PlayAudio(string name, Transform parent, bool loop, bool isSingle, EnumDataDef.AudioType type, float delay = 0f)
    {
        AudioSource source = parent.GetComponent<AudioSource>() ?? parent.gameObject.AddComponent<AudioSource>();
        source.clip = Resources.Load<AudioClip>("Audio/" + name);
        source.loop = loop;
        source.PlayDelayed(delay);
    }
}
