/*
 * Costume shop with ten items indexed 0 to 9. Items 2, 5, 6, 7 and 8 are clothes, every other
 * index is an accessory, and at most one of each kind is worn. Start reads the owned item indices
 * and the worn clothes and accessory from csCustomizeInfoManger. It marks each owned button with
 * the use sprite and greys out and disables the worn ones. Each ButtonN calls SelectItemApply with
 * a fixed price and index: an owned item is worn again for free, and any other item is bought if
 * gold suffices. The choice is saved in csPlayerSecure before CustomInit is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class csPopupCustomizeBuy : csEventReceiver
{
    public csPlayGameController mPlayGameController;
    public csGameInfoController mInfoGameController;

    public UILabel mItemDec;

    /// <summary>
    /// 10 and 11 stand for nothing worn until Start finds a worn item; they are never used to index
    /// mPriceButton, because both the start-up pass and the swap below skip them.
    /// </summary>
    int mCurrentClothesIndex = 10;
    int mCurrentAccIndex = 11;

    /// <summary>
    /// Indexed by item index, so it needs ten entries, one per button 0 to 9.
    /// </summary>
    public List<UIButton> mPriceButton = new List<UIButton>();

    /// <summary>
    /// Owned item indices as strings, for example "7". SelectItemApply appends new purchases, so
    /// they count as owned for the rest of this session.
    /// </summary>
    List<string> mCustomizeKey = new List<string>();
    // Use this for initialization
    void Start()
    {
        string _value = csCashItemInfoManager.GetInstance().GetItemCount("CURRENT_PLAYER_GOLD");
        Debug.Log(_value);
        Dictionary<string, string> _info = new Dictionary<string, string>();
        _info = csCustomizeInfoManger.GetInstance().mClothesInfo;

        // Owned items come from keys PlayerClothes_0 to PlayerClothes_9. Their values are item
        // indices as strings, which is what mCustomizeKey holds.
        for (int i = 0; i < 10; i++)
        {
            if (_info.ContainsKey("PlayerClothes_" + i.ToString()))
            {
                mCustomizeKey.Add(_info["PlayerClothes_"+i.ToString()]);

            }
        }

        string _val = csCustomizeInfoManger.GetInstance().mCurrentClothesKey;
        // Both default to 0 when nothing is stored, so an owned item 0 is then treated as both the
        // worn clothes and the worn accessory.
        int _currentPlayerClothes = 0;
        int _currentPlayerAcc = 0;
        if (_val != string.Empty)
        {
            _currentPlayerClothes = int.Parse(csCustomizeInfoManger.GetInstance().mCurrentClothesKey);
        }
        _val = csCustomizeInfoManger.GetInstance().mCurrentAccKey;
        if (_val != string.Empty)
        {
            _currentPlayerAcc = int.Parse(csCustomizeInfoManger.GetInstance().mCurrentAccKey);
        }

        for (int i = 0; i < mCustomizeKey.Count; i++)
        {
            int _index = int.Parse(mCustomizeKey[i]);
           
            if (_index != 10 && _index != 11)
            {
                // Owned and worn: greyed and disabled so it cannot be picked again. Owned but not
                // worn: only the sprite changes, so the button stays clickable and the item can be
                // worn again for free.
                if (_index == _currentPlayerClothes || _index == _currentPlayerAcc)
                {
                    if (_index == _currentPlayerClothes)
                    {
                        mCurrentClothesIndex = _index;
                    }
                    if (_index == _currentPlayerAcc)
                    {
                        mCurrentAccIndex = _index;
                    }
                    if (_index != 10 && _index != 11)
                    {
                        mPriceButton[_index].normalSprite = "ui_costumes_use_btn";
                        mPriceButton[_index].defaultColor = new Color(0.3f, 0.3f, 0.3f, 1.0f);
                        mPriceButton[_index].enabled = false;
                    }
                }
                else
                {
                    mPriceButton[_index].normalSprite = "ui_costumes_use_btn";
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    //Listener
    public override void Listener(string _tag = "",
                    Dictionary<string, string> _info = null)
    {
        if (_tag == "OK")
        {
            //골드 상점으로 전환해준다
            mPlayGameController.mCashPopupController.ShowStorePopup("1", this);
            // The shop hides itself when sending the player to the gold store; Close instead
            // restores the key pad.
            this.gameObject.SetActive(false);
        }
        else if(_tag == "Close")
        {
            mPlayGameController.mCashPopupController.gameObject.SetActive(false);
            mPlayGameController.ShowKeyPad();
        }
    }

    //ButtonClose
    public void ButtonClose()
    {
        mPlayGameController.ShowKeyPad();
        this.gameObject.SetActive(false);
    }

    //ShowPopup
    public void ShowPopup()
    {
        mPlayGameController.HideKeyPad();
        this.gameObject.SetActive(true);
    }
 
    //StartAnimationDone
    public void StartAnimationDone()
    {

    }

    //구매해주는 공통 함수
    void SelectItemApply(int _price, int ItemIndex)
    {
        // Example: Button8 calls SelectItemApply(70000, 7). If "7" is not owned and gold is 80000,
        // 70000 is taken and item 7 becomes the worn clothes.
        bool _select = false;
        //한번 구매했는지 확인한다
        if (mCustomizeKey.Contains(ItemIndex.ToString()))
        {
            _select = true;
        }
        else
        {
            //구매한거면 그냥 다시 보여주고 
            //구매하지 않은거면 골드를 차감한다
            string _value = csCashItemInfoManager.GetInstance().GetItemCount("CURRENT_PLAYER_GOLD");
            int _val = int.Parse(_value);
            if (_val >= _price)
            {
                csCashItemInfoManager.GetInstance().SubItemCount("CURRENT_PLAYER_GOLD", _price.ToString());
                _select = true;
            }
            else
            {
                // With too little gold, _select stays false, so nothing below runs except
                // CustomInit.
                mPlayGameController.mCashPopupController.ShowMessagePopup(this, "OK", "Store");
            }
        }
        if (_select)
        {
            // The previously worn item of the same kind is re-enabled before the new one is
            // disabled below.
            if (ItemIndex == 2 || ItemIndex == 5 || ItemIndex == 6 || ItemIndex == 7 || ItemIndex == 8)
            {
                // 10 means no clothes are worn and has no button, so only a real previous item is
                // re-enabled.
                if (mCurrentClothesIndex != 10)
                {
                    //이전 아이템 버튼의 색상을 변경해야한다 클릭 가능하도록
                    mPriceButton[mCurrentClothesIndex].defaultColor = new Color(1, 1, 1);
                    mPriceButton[mCurrentClothesIndex].enabled = true;
                }
                csPlayerSecure.GetInstance().SetString("PlayerCurrentClothes", ItemIndex.ToString());
            }
            else
            {
                if (mCurrentAccIndex != 11)
                {
                    //이전 아이템 버튼의 색상을 변경해야한다 클릭 가능하도록
                    mPriceButton[mCurrentAccIndex].defaultColor = new Color(1, 1, 1);
                    mPriceButton[mCurrentAccIndex].enabled = true;
                }
                csPlayerSecure.GetInstance().SetString("PlayerCurrentAcc", ItemIndex.ToString());
            }
            // Prevents a duplicate entry when an owned item is worn again.
            if (!mCustomizeKey.Contains(ItemIndex.ToString()))
            {
                mCustomizeKey.Add(ItemIndex.ToString());
            }


            
            mPriceButton[ItemIndex].normalSprite = "ui_costumes_use_btn";
            mPriceButton[ItemIndex].defaultColor = new Color(0.3f, 0.3f, 0.3f, 1.0f);
            mPriceButton[ItemIndex].enabled = false;

            if (ItemIndex == 2 || ItemIndex == 5 || ItemIndex == 6 || ItemIndex == 7 || ItemIndex == 8)
            {
                // Updated after the buttons change, so the next selection re-enables this item.
                mCurrentClothesIndex = ItemIndex;
            }
            else
            {
                mCurrentAccIndex = ItemIndex;
            }
            // Ownership is stored under the item's own index, so item 7 becomes PlayerClothes_7 =
            // "7".
            csPlayerSecure.GetInstance().SetString("PlayerClothes_" + ItemIndex.ToString(),ItemIndex.ToString());
        }
        // Runs on every call, including after a failed purchase.
        csCustomizeInfoManger.GetInstance().CustomInit();
    }

    public void Button1()
    {
        SelectItemApply(50000, 0);
    }

    public void Button2()
    {
        SelectItemApply(5000, 1);
    }

    public void Button3()
    {
        SelectItemApply(150000, 2);
    }

    public void Button4()
    {
        SelectItemApply(30000, 3);
    }

    public void Button5()
    {
        SelectItemApply(30000, 4);
    }

    public void Button6()
    {
        SelectItemApply(20000, 5);
    }

    public void Button7()
    {
        SelectItemApply(50000, 6);
    }

    public void Button8()
    {
        SelectItemApply(70000, 7);
    }

    public void Button9()
    {
        SelectItemApply(100000, 8);
    }

    public void Button10()
    {
        // Index 9 is the last button and, since it is not in the clothes list, an accessory.
        SelectItemApply(40000, 9);
    }

}
