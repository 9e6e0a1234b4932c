/*
 * A floor-selection popup. Each Button_N_Move stores floor N as a string under "Current_1_7_Floor"
 * and "AgoFloor" in the game info controller, shows a localized center message through the play
 * controller, and then closes the popup. Start must run before any button is pressed, because it
 * finds both controllers.
 */
using UnityEngine;
using System.Collections.Generic;

public class csPopupRoomMove : csEventReceiver {
    public csPlayGameController mPlayController;
    csGameInfoController mInfoGameController;

    // Use this for initialization
    void Start () {
        // Both controllers come from the object named PlayGameController; the info controller is a
        // second component on that same GameObject.
        mPlayController = GameObject.Find ("PlayGameController").GetComponent<csPlayGameController> ();
        mInfoGameController = mPlayController.gameObject.GetComponent<csGameInfoController> ();
    }

    // Update is called once per frame
    void Update () {
        
    }

    public override void Listener (string _tag = "", Dictionary<string, string> _info = null){
        
    }


    public void Button_1_Move(){
        mInfoGameController.SetStringData ("Current_1_7_Floor", "1");
        mPlayController.ShowCenterMessageSingle (LO.SysString ("msg_1page"), this);
        mInfoGameController.SetStringData ("AgoFloor", "1");

        ButtonClose ();
    }

    public void Button_2_Move(){
        mInfoGameController.SetStringData ("Current_1_7_Floor", "2");
        // Only floor 2 also sets the center-door flag to "Y".
        mInfoGameController.SetStringData ("Open_2_2_CenterDoor", "Y");
        mPlayController.ShowCenterMessageSingle (LO.SysString ("msg_2page"), this);
        mInfoGameController.SetStringData ("AgoFloor", "2");

        ButtonClose ();
    }

    public void Button_3_Move(){
        mInfoGameController.SetStringData ("Current_1_7_Floor", "3");
        mPlayController.ShowCenterMessageSingle (LO.SysString ("msg_3page"), this);
        mInfoGameController.SetStringData ("AgoFloor", "3");

        ButtonClose ();
    }

    public void Button_4_Move(){
        mInfoGameController.SetStringData ("Current_1_7_Floor", "4");
        mPlayController.ShowCenterMessageSingle (LO.SysString ("msg_4page"), this);
        mInfoGameController.SetStringData ("AgoFloor", "4");

        ButtonClose ();
    }

    public void ButtonClose(){
        // Hiding the popup first, then showing the keypad, returns the player to the keypad.
        gameObject.SetActive (false);

        mPlayController.ShowKeyPad ();
    }
}
