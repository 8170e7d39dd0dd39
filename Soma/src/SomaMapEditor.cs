/*
 * Button for one map cell: a click copies the UIManager's current value into its label and passes
 * mapindex to manager.InputVal. InputMap also plays sounds; AutoWriteMap writes silently.
 */
using UnityEngine;
using UnityEngine.UI;

public class SomaMapEditor : MonoBehaviour {
    [HideInInspector]
    public int mapindex;
    [HideInInspector]
    public UIManager manager;
    Text btntext;
	// Use this for initialization
	void Awake ()
    {
        // Takes the first child Text, so the label must sit under this object.
        btntext = GetComponentInChildren<Text>();	
	}
	//点击自动排列单颗符文格子
	public void AutoWriteMap() {
        if (manager.curindex == -1)//未选择符文
            return;
        btntext.text = manager.curval;
        manager.InputVal(mapindex);
    }
    //点击输入符文
    public void InputMap() {
        if (manager.curindex == -1)//未选择符文
        {
            SoundManager.GetInstance().GameClickW();
            return;
        }
        btntext.text = manager.curval;
        manager.InputVal(mapindex);
        SoundManager.GetInstance().Click();
    }
    public void SetBtnShow(string str) {
        btntext.text = str;
    }
}
