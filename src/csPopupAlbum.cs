/*
 * Shows an album of twelve endings and lets the player replay any ending already reached. Start
 * reads the flags PlayerEndingSuccess_1 to PlayerEndingSuccess_12 once and keeps the numbers whose
 * value is "Y". ShowAlbum opens the panel and swaps those entries to their ending sprites. Each
 * ButtonActionAlbumN handler first checks that its ending was reached. It then writes the replay
 * request to csPlayerSecure and loads ScenePlayGame. Listener is overridden with an empty body, so
 * events sent here are ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class csPopupAlbum : csEventReceiver
{
    public GameObject mBase;

    /// <summary>
    /// Indexed by ending number minus one, so it needs at least twelve entries, in ending order.
    /// </summary>
    public List<UIButton> mAlbumItem = new List<UIButton>();
    /// <summary>
    /// Ending numbers from 1 to 12 that were reached, in ascending order. The list is filled only
    /// in Start, so an ending reached after this component starts is not seen here.
    /// </summary>
    List<int> mSuccessEndig = new List<int>();

    // Use this for initialization
    void Start()
    {
        for (int i = 1; i <= 12; i++)
        {
            string _val = csPlayerSecure.GetInstance().GetString("PlayerEndingSuccess_"+i.ToString());
            // Only the exact value "Y" counts; an empty or any other string leaves that ending
            // locked.
            if (_val == "Y")
            {
                mSuccessEndig.Add(i);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void Listener(string _tag = "",
                    Dictionary<string, string> _info = null)
    {
    }

    public void ShowAlbum()
    {
        AudioController.Play("sound_0_09_ui_click");
        mBase.SetActive(true);
        // Only reached endings change; locked entries keep the sprite set in the scene.
        SettingAlbumSprite();
    }

    public void ButtonActionClose()
    {
        AudioController.Play("sound_0_09_ui_click");
        // Closing only hides the panel; the list of reached endings is kept for the next
        // ShowAlbum.
        mBase.SetActive(false);
    }

    void SettingAlbumSprite()
    {
        for (int i = 0; i < mSuccessEndig.Count; i++)
        {
            // Example: ending 5 sets mAlbumItem[4] to the sprite ui_album_ending_5.
            mAlbumItem[mSuccessEndig[i]-1].normalSprite = "ui_album_ending_" + mSuccessEndig[i].ToString();
        }
    }

    /// <summary>
    /// Handler names count from 0 while ending numbers count from 1: ButtonActionAlbum0 checks and
    /// selects ending 1. A locked ending does nothing, not even the click sound.
    /// </summary>
    public void ButtonActionAlbum0()
    {
        if (mSuccessEndig.Contains(1))
        {
            AudioController.Play("sound_0_09_ui_click");
            // Both keys are written before LoadLevel, so the mode and the ending number, stored as
            // a string, are already saved when the play scene starts.
            csPlayerSecure.GetInstance().SetString("CurrentPlayGameSet", "EndingAlbum");
            csPlayerSecure.GetInstance().SetString("EndingAlbum_Select_Number", "1");
            Application.LoadLevel("ScenePlayGame");
        }
    }

    public void ButtonActionAlbum1()
    {
        if (mSuccessEndig.Contains(2))
        {
            AudioController.Play("sound_0_09_ui_click");
            csPlayerSecure.GetInstance().SetString("CurrentPlayGameSet", "EndingAlbum");
            csPlayerSecure.GetInstance().SetString("EndingAlbum_Select_Number", "2");
            Application.LoadLevel("ScenePlayGame");
        }
    }

    public void ButtonActionAlbum2()
    {
        if (mSuccessEndig.Contains(3))
        {
            AudioController.Play("sound_0_09_ui_click");
            csPlayerSecure.GetInstance().SetString("CurrentPlayGameSet", "EndingAlbum");
            csPlayerSecure.GetInstance().SetString("EndingAlbum_Select_Number", "3");
            Application.LoadLevel("ScenePlayGame");
        }
    }

    public void ButtonActionAlbum3()
    {
        if (mSuccessEndig.Contains(4))
        {
            AudioController.Play("sound_0_09_ui_click");
            csPlayerSecure.GetInstance().SetString("CurrentPlayGameSet", "EndingAlbum");
            csPlayerSecure.GetInstance().SetString("EndingAlbum_Select_Number", "4");
            Application.LoadLevel("ScenePlayGame");
        }
    }

    /// <summary>
    /// Each handler checks the same number it stores, here ending 5.
    /// </summary>
    public void ButtonActionAlbum4()
    {
        if (mSuccessEndig.Contains(5))
        {
            AudioController.Play("sound_0_09_ui_click");
            csPlayerSecure.GetInstance().SetString("CurrentPlayGameSet", "EndingAlbum");
            csPlayerSecure.GetInstance().SetString("EndingAlbum_Select_Number", "5");
            Application.LoadLevel("ScenePlayGame");
        }
    }

    public void ButtonActionAlbum5()
    {
        if (mSuccessEndig.Contains(6))
        {
            AudioController.Play("sound_0_09_ui_click");
            csPlayerSecure.GetInstance().SetString("CurrentPlayGameSet", "EndingAlbum");
            csPlayerSecure.GetInstance().SetString("EndingAlbum_Select_Number", "6");
            Application.LoadLevel("ScenePlayGame");
        }
    }

    public void ButtonActionAlbum6()
    {
        if (mSuccessEndig.Contains(7))
        {
            AudioController.Play("sound_0_09_ui_click");
            csPlayerSecure.GetInstance().SetString("CurrentPlayGameSet", "EndingAlbum");
            csPlayerSecure.GetInstance().SetString("EndingAlbum_Select_Number", "7");
            Application.LoadLevel("ScenePlayGame");
        }
    }

    public void ButtonActionAlbum7()
    {
        if (mSuccessEndig.Contains(8))
        {
            AudioController.Play("sound_0_09_ui_click");
            csPlayerSecure.GetInstance().SetString("CurrentPlayGameSet", "EndingAlbum");
            csPlayerSecure.GetInstance().SetString("EndingAlbum_Select_Number", "8");
            Application.LoadLevel("ScenePlayGame");
        }
    }

    public void ButtonActionAlbum8()
    {
        if (mSuccessEndig.Contains(9))
        {
            AudioController.Play("sound_0_09_ui_click");
            csPlayerSecure.GetInstance().SetString("CurrentPlayGameSet", "EndingAlbum");
            csPlayerSecure.GetInstance().SetString("EndingAlbum_Select_Number", "9");
            Application.LoadLevel("ScenePlayGame");
        }
    }

    public void ButtonActionAlbum9()
    {
        if (mSuccessEndig.Contains(10))
        {
            AudioController.Play("sound_0_09_ui_click");
            csPlayerSecure.GetInstance().SetString("CurrentPlayGameSet", "EndingAlbum");
            csPlayerSecure.GetInstance().SetString("EndingAlbum_Select_Number", "10");
            Application.LoadLevel("ScenePlayGame");
        }
    }

    public void ButtonActionAlbum10()
    {
        if (mSuccessEndig.Contains(11))
        {
            AudioController.Play("sound_0_09_ui_click");
            csPlayerSecure.GetInstance().SetString("CurrentPlayGameSet", "EndingAlbum");
            csPlayerSecure.GetInstance().SetString("EndingAlbum_Select_Number", "11");
            Application.LoadLevel("ScenePlayGame");
        }
    }

    /// <summary>
    /// Last handler, for ending 12, the top of the range read in Start.
    /// </summary>
    public void ButtonActionAlbum11()
    {
        if (mSuccessEndig.Contains(12))
        {
            AudioController.Play("sound_0_09_ui_click");
            csPlayerSecure.GetInstance().SetString("CurrentPlayGameSet", "EndingAlbum");
            csPlayerSecure.GetInstance().SetString("EndingAlbum_Select_Number", "12");
            Application.LoadLevel("ScenePlayGame");
        }
    }
}
