/*
 * Upgrade shop for two bomb stats, count and fire power. Each is stored in csPlayerSecure as a
 * level string from 1 to 5 and bought with player gold. Start defaults a missing level to "1",
 * shows it, and sets the next price and price sprite from that level. The two Add buttons spend
 * gold when enough is held, raise the level by one and then repeat the same level-to-price step.
 * When gold runs short, a message popup is shown with this object as its listener. Opening and
 * closing the popup hide and restore the play key pad.
 */
using UnityEngine;
using System.Collections.Generic;

public class csPopupBombItem : csEventReceiver
{
    /// <summary>
    /// Price of the next count upgrade: 1000 at level 1, then 2000, 4000 and 8000 at levels 2 to 4.
    /// </summary>
    int mCountPrice = 1000;
    /// <summary>
    /// Same price ladder, for the fire power upgrade.
    /// </summary>
    int mPowerPrice = 1000;
    public UIButton mCountButton;
    public UIButton mFireButton;

    public UILabel mCountLabel;
    public UILabel mFireLabel;

    public UISprite mCountPrice_sprite;
    public UISprite mPowerPrice_sprite;

    public csPlayGameController mPlayGameController;

    // Use this for initialization
    void Start()
    {
        string _bombCount = csPlayerSecure.GetInstance().GetString("BombCount");
        if (_bombCount == string.Empty)
        {
            csPlayerSecure.GetInstance().SetString("BombCount", "1");
            _bombCount = "1";
        }
        mCountLabel.text = _bombCount;
        // int.Parse throws if the stored level is not a number.
        int _count = int.Parse(_bombCount);
        // Level 5 is the cap: the button is disabled and the price sprite is greyed. Level 1 or
        // any unlisted value keeps the 1000 default and the scene's sprite.
        if (_count == 5)
        {
            mCountButton.enabled = false;
            mCountPrice_sprite.spriteName = "ui_boom_btn_8000";
            mCountPrice_sprite.color = new Color(0.3f, 0.3f, 0.3f, 1.0f);
        }
        else if (_count == 4)
        {
            mCountPrice_sprite.spriteName = "ui_boom_btn_8000";
            mCountPrice = 8000;
        }
        else if (_count == 3)
        {
            mCountPrice_sprite.spriteName = "ui_boom_btn_4000";
            mCountPrice = 4000;
        }
        else if (_count == 2)
        {
            mCountPrice_sprite.spriteName = "ui_boom_btn_2000";
            mCountPrice = 2000;
        }

        // The same variable is reused for the fire power level, which goes through the same
        // default, label and price steps.
        _bombCount = csPlayerSecure.GetInstance().GetString("BombFireCount");
        if (_bombCount == string.Empty)
        {
            csPlayerSecure.GetInstance().SetString("BombFireCount", "1");
            _bombCount = "1";
        }
        mFireLabel.text = _bombCount;
        _count = int.Parse(_bombCount);
        if (_count == 5)
        {
            mFireButton.enabled = false;
            mPowerPrice_sprite.spriteName = "ui_boom_btn_8000";
            mPowerPrice_sprite.color = new Color(0.3f, 0.3f, 0.3f, 1.0f);
        }
        else if (_count == 4)
        {
            mPowerPrice_sprite.spriteName = "ui_boom_btn_8000";
            mPowerPrice = 8000;
        }
        else if (_count == 3)
        {
            mPowerPrice_sprite.spriteName = "ui_boom_btn_4000";
            mPowerPrice = 4000;
        }
        else if (_count == 2)
        {
            mPowerPrice_sprite.spriteName = "ui_boom_btn_2000";
            mPowerPrice = 2000;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Receives the answer to the not-enough-gold message. OK opens the store through
    /// ShowStorePopup with this popup as the listener; Close only hides the cash popup.
    /// </summary>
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

    //ButtonCountAdd
    public void ButtonCountAdd()
    {
        //어차피 1차적으로 확인하고 들어오겠지만
        //골드가 있는지 확인하고 골드 차감한다
        string _currentGold = csCashItemInfoManager.GetInstance().GetItemCount("CURRENT_PLAYER_GOLD");
        int _gold = int.Parse(_currentGold);
        // Example: at level 2 the price is 2000. With 2500 gold, 2000 is taken and the level
        // becomes 3, and the refresh below sets the price to 4000.
        if (_gold >= mCountPrice)
        {
            AudioController.Play("sound_0_30_retro_coin_collect");
            // SubItemCount takes the amount as a string.
            csCashItemInfoManager.GetInstance().SubItemCount("CURRENT_PLAYER_GOLD", mCountPrice.ToString());
            //카운트 증가
            string _bombCount = csPlayerSecure.GetInstance().GetString("BombCount");
            int _count = int.Parse(_bombCount);
            _count = _count + 1;
            csPlayerSecure.GetInstance().SetString("BombCount", _count.ToString());
        }
        else
        {
            // Shown with this popup as the listener, so its buttons come back through Listener.
            mPlayGameController.mCashPopupController.ShowMessagePopup(this, string.Empty, "Store");
        }

        // Reads the level back from storage instead of using the local count, so the label and
        // price refresh on both the paid and unpaid paths.
        string _bombCount2 = csPlayerSecure.GetInstance().GetString("BombCount");
        mCountLabel.text = _bombCount2;
        int _count2 = int.Parse(_bombCount2);
        if (_count2 == 5)
        {
            mCountButton.enabled = false;
            mCountPrice_sprite.spriteName = "ui_boom_btn_8000";
        }
        else if (_count2 == 4)
        {
            mCountPrice_sprite.spriteName = "ui_boom_btn_8000";
            mCountPrice = 8000;
        }
        else if (_count2 == 3)
        {
            mCountPrice_sprite.spriteName = "ui_boom_btn_4000";
            mCountPrice = 4000;
        }
        else if (_count2 == 2)
        {
            mCountPrice_sprite.spriteName = "ui_boom_btn_2000";
            mCountPrice = 2000;
        }
    }


    //ButtonFireAdd
    public void ButtonFireAdd()
    {
        //어차피 1차적으로 확인하고 들어오겠지만
        //골드가 있는지 확인하고 골드 차감한다
        string _currentGold = csCashItemInfoManager.GetInstance().GetItemCount("CURRENT_PLAYER_GOLD");
        int _gold = int.Parse(_currentGold);
        // Same flow as ButtonCountAdd, applied to BombFireCount and mPowerPrice, but with no coin
        // sound on a purchase.
        if (_gold >= mPowerPrice)
        {
            csCashItemInfoManager.GetInstance().SubItemCount("CURRENT_PLAYER_GOLD", mPowerPrice.ToString());
            //카운트 증가
            string _bombCount = csPlayerSecure.GetInstance().GetString("BombFireCount");
            int _count = int.Parse(_bombCount);
            _count = _count + 1;
            csPlayerSecure.GetInstance().SetString("BombFireCount", _count.ToString());
        }
        else
        {
            mPlayGameController.mCashPopupController.ShowMessagePopup(this, string.Empty, "Store");
        }

        string _bombCount2 = csPlayerSecure.GetInstance().GetString("BombFireCount");
        mFireLabel.text = _bombCount2;
        int _count2 = int.Parse(_bombCount2);
        if (_count2 == 5)
        {
            mFireButton.enabled = false;
            mPowerPrice_sprite.spriteName = "ui_boom_btn_8000";
        }
        else if (_count2 == 4)
        {
            mPowerPrice_sprite.spriteName = "ui_boom_btn_8000";
            mPowerPrice = 8000;
        }
        else if (_count2 == 3)
        {
            mPowerPrice_sprite.spriteName = "ui_boom_btn_4000";
            mPowerPrice = 4000;
        }
        else if (_count2 == 2)
        {
            mPowerPrice_sprite.spriteName = "ui_boom_btn_2000";
            mPowerPrice = 2000;
        }
    }

    //ButtonClose
    public void ButtonClose()
    {
        // Restores the key pad that ShowBombItemPopup hid.
        mPlayGameController.ShowKeyPad();
        this.gameObject.SetActive(false);
    }

    //BombGo
    public void BombGo()
    {
        // Hands a store URI to the Android plug-in manager so that it opens another app's store
        // page.
        csAndroidPlugInManager.GetInstance().MoveOtherProcess("market://details?id=com.solrofen.projectbomb");
    }

    //ShowBombItemPopup
    public void ShowBombItemPopup()
    {
        mPlayGameController.HideKeyPad();
        this.gameObject.SetActive(true);
    }
}
