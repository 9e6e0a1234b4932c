/*
 * Popup where the player spends gold on one of five chicken items. Start builds two parallel lists
 * indexed by type 0 to 4: a localization key for the message shown after purchase, and the item
 * key added to the game info. Each Chicken_N button passes a fixed price and type to ChickenAdd.
 * ChickenAdd either completes the purchase or shows the not-enough-gold popup, whose OK leads to
 * the store through Listener.
 */
using UnityEngine;
using System.Collections.Generic;

public class csPopupChicken : csEventReceiver
{
    public csPlayGameController mPlayGameController;
    public csGameInfoController mInfoGameController;

    List<string> mMsgList = new List<string>();
    List<string> mItemKey = new List<string>();
    // Use this for initialization
    void Start()
    {
        // Produces text_4_8_9 through text_4_8_13, five keys that match the five item keys below
        // by position.
        for (int i = 9; i < 14; i++)
        {
            mMsgList.Add("text_4_8_"+i.ToString());
        }

        mItemKey.Add("item_4_8_basak_chichen");
        mItemKey.Add("item_4_8_happy_chichen");
        mItemKey.Add("item_4_8_gay_chichen");
        mItemKey.Add("item_4_8_die_chichen");
        mItemKey.Add("item_4_8_red_chichen");
    }

    // Update is called once per frame
    void Update()
    {

    }

    //ShowChicken
    public void ShowChicken()
    {
        mPlayGameController.HideKeyPad();
        this.gameObject.SetActive(true);
    }

    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        if (_tag == "OK")
        {
            //골드 상점으로 전환해준다
            mPlayGameController.mCashPopupController.ShowStorePopup("1", this);
        }
        else if (_tag == "Close")
        {
            mPlayGameController.mCashPopupController.gameObject.SetActive(false);
        }
    }

    //ButtonClose
    public void ButtonClose()
    {
        mPlayGameController.ShowKeyPad();
        this.gameObject.SetActive(false);
    }



    //ChickenAdd
    public void ChickenAdd(int price, int _type)
    {
        //1차적으로 골드만 차감
        string _value = csCashItemInfoManager.GetInstance().GetItemCount("CURRENT_PLAYER_GOLD");
        int _val = int.Parse(_value);
        // Gold is taken and the item added before the popup hides. The flag GetEndingChicken is
        // set on every successful purchase, whatever the type.
        if(_val >= price)
        {
            AudioController.Play("sound_2_86_do");
            csCashItemInfoManager.GetInstance().SubItemCount("CURRENT_PLAYER_GOLD", price.ToString());
            mInfoGameController.AddItemCount(mItemKey[_type],"1");
            this.gameObject.SetActive(false);
            mPlayGameController.ShowMessagePopup(LO.String(mMsgList[_type]), this, string.Empty);
            mInfoGameController.SetStringData("GetEndingChicken", "Y");
            AudioController.Play("sound_0_34_squashy555_eating");
        }
        else
        {
            AudioController.Play("sound_2_87_buzzer");
            // Shown with this popup as the listener, so its buttons come back through Listener.
            mPlayGameController.mCashPopupController.ShowMessagePopup(this, string.Empty, "Chicken");
        }
    }

    public void Chicken_1()
    {
        // Prices by type are 10000, 50000, 20000, 20000 and 60000.
        ChickenAdd(10000,0);
    }

    public void Chicken_2()
    {
        ChickenAdd(50000,1);
    }

    public void Chicken_3()
    {
        ChickenAdd(20000,2);
    }

    public void Chicken_4()
    {
        ChickenAdd(20000,3);
    }

    public void Chicken_5()
    {
        ChickenAdd(60000,4);
    }
}
