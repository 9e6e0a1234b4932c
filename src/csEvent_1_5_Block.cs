/*
 * A blocking tile guarded by a bear conversation. Using the pickaxe hides the block, shows the
 * broken version and makes this tile walkable. Touching the tile before "CenterRoomKey" is set
 * plays a thirteen-line dialogue followed by a yes/no question. Either answer saves
 * "Map_1_5_13_13_Event", so the talk does not repeat. Any answer other than yes ends with a
 * character death.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class csEvent_1_5_Block : csEventObjectBase
{
    public GameObject mBlock;
    public GameObject mBroken;
    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        if(_tag =="ITEMUSE")
        {
            string item = _info["ITEM"];
            // No item count or save flag changes here; only the scene objects and this tile's
            // mEnableMove do.
            if(item == "item_1_6_pickaxe")
            {
                mBlock.SetActive(false);
                mBroken.SetActive(true);
                gameObject.GetComponent<csTileInfo>().mEnableMove = true;
            }
            
        }else if(_tag == "ACTION") {
            string eventDone = mInfoController.GetStringData("Map_1_5_13_13_Event");
            // Both flags must be empty: either the finished talk or the key given by
            // csEvent_1_5_bear suppresses the dialogue, and a touch then does nothing.
            if (eventDone == string.Empty) {
                string str = mInfoController.GetStringData("CenterRoomKey");
                if (str == string.Empty) {
                    List<ConversationData> convList = new List<ConversationData>();
                    convList.Add(ConversationData.CreateData(LO.String("text_1_5_3"), "bear_basic", false));
                    convList.Add(ConversationData.CreateData(LO.String("text_1_5_4"), "hero_basic", false));
                    convList.Add(ConversationData.CreateData(LO.String("text_1_5_5"), "bear_basic", false));
                    convList.Add(ConversationData.CreateData(LO.String("text_1_5_6"), "hero_basic", false));
                    convList.Add(ConversationData.CreateData(LO.String("text_1_5_7"), "bear_basic", false));
                    convList.Add(ConversationData.CreateData(LO.String("text_1_5_8"), "hero_basic", false));
                    convList.Add(ConversationData.CreateData(LO.String("text_1_5_9"), "bear_basic", false));
                    convList.Add(ConversationData.CreateData(LO.String("text_1_5_10"), "hero_basic", false));
                    convList.Add(ConversationData.CreateData(LO.String("text_1_5_11"), "bear_basic", false));
                    convList.Add(ConversationData.CreateData(LO.String("text_1_5_12"), "hero_basic", false));
                    convList.Add(ConversationData.CreateData(LO.String("text_1_5_13"), "bear_basic", false));
                    convList.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis"), "hero_basic", false));
                    convList.Add(ConversationData.CreateData(LO.String("text_1_5_14"), "bear_basic", false));
                    mPlayController.ShowCharacterUserMessagePopup(convList, this, "AskHero");
                }
            }
        }else if(_tag == "AskHero") {
            List<string> strList = new List<string>();
            strList.Add(LO.SysString("sys_event_yes"));
            strList.Add(LO.SysString("sys_event_no"));
            mPlayController.ShowActionPopup(strList, this, "Yes");
        }  else if(_tag =="Yes") {
            string str = _info["RESULT"];
            // RESULT "0" is the first option, yes. Any other answer leads to the line whose close
            // fires "Die".
            if (str == "0") {
                mPlayController.ShowCharacterMessagePopup(LO.String("text_1_5_15"), "bear_basic", this);
            } else {
                mPlayController.ShowCharacterMessagePopup(LO.String("text_1_5_16"), "bear_basic", this, "Die");          

            }
            // Saved for both answers, before the death popup closes, so the dialogue is not
            // replayed.
            mInfoController.SetStringData("Map_1_5_13_13_Event", "Y");
        } else if(_tag == "Die") {
            // Reached only from the close of the refusal line.
            mCharController.CharacterDie("Default", 0.5f);
        }
    }
}
