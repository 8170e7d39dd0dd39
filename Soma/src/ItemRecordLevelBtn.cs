/*
 * A numbered button that asks the UIManager for the standard relation of its level when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemRecordLevelBtn : MonoBehaviour {
    Button btn;
    public int btnindex;
    [HideInInspector]
    public UIManager manager;
    // Use this for initialization
    void Start () {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(SelectRecordLevel);

	}
	public void Init(int index)
    {
        btnindex = index;
        GetComponentInChildren<Text>().text =string.Empty + index;
    }

    void SelectRecordLevel()
    {
        manager.GetStandardRelation(btnindex);
    }

    public void SetBtnState(string val)
    {
        if(btn==null)
        {
            btn = GetComponent<Button>();
        }
        // Any value other than the string "0" enables the button. btn is fetched here as well
        // because this can run before Start.
        btn.interactable = !Equals(val, "0");
    }

}
