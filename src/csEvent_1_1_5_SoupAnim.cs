/*
 * Relays animation callbacks: StopAnim forwards "AnimStop" to the soup listener, and SoundStart
 * plays the eating sound.
 */
using UnityEngine;

public class csEvent_1_1_5_SoupAnim : csEventObjectBase
{
    public csEventReceiver mSoup;

    public void StopAnim() {
        mSoup.Listener("AnimStop");
    }

    public void SoundStart() {
        AudioController.Play("sound_1_62_eat_soup");
    }
}
