/*
 * Plays its AudioSource through ICSpeaker.SOUND at the given Level on Awake; when that returns
 * null the object is destroyed at once, otherwise after Length seconds.
 */
using UnityEngine;
[RequireComponent(typeof(AudioSource))]
public class ICSoundEFF : MonoBehaviour
{
    public float Length = 0.5f;
    public BAScense.ScenseType ScenseFilter=BAScense.ScenseType.stAll;
    public ICSoundPlayer.ICSoundLevel Level = ICSoundPlayer.ICSoundLevel.slDontCare;
    private void Awake()
    {
        AudioSource audios = GetComponent<AudioSource>();
        if (ICSpeaker.SOUND.PlaySound(audios,Level)==null)
        {
            Dead();
        }
        Invoke("Dead",Length);
    }

    private void Dead()
    {
        GameObject.Destroy(gameObject);        
    }
}
