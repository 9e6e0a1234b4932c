/*
 * Hands out the cooked chicken through public methods rather than the listener, which ignores
 * every tag. GetChicken grants the item, sets the pot's own Animator trigger "Empty" and saves the
 * taken flag. SoundStart plays the stir-fry sound.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class csEvent_1_1_6_ChickenPot : csEventObjectBase
{
    #region [CHICKEN POT]
    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {

    }

    public void GetChicken()
    {
        AudioController.Play("sound_0_34_squashy555_eating");
        mPlayController.ShowMessagePopup(LO.String("text_1_1_6_11"), this, string.Empty);
        mInfoController.AddItemCount("item_1_1_6_chicken_1", "1");

        gameObject.GetComponent<Animator>().SetTrigger("Empty");
        mInfoController.SetStringData("GetItemChicken", "Y");
    }

    public void SoundStart()
    {
        AudioController.Play("sound_1_97_lg_stir_fry_07");
    }
    #endregion
}
