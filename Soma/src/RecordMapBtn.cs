/*
 * Shows one recorded level with buttons for its related levels, and on a click tells the UIManager
 * to select that level or relation and hide the map. Init fills one related-item button per
 * relation and hides the rest. It marks each button light if its code is in the manager's
 * levelrecorddata, dark if not. OnEnable repeats the marking so it follows records added while
 * hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class RecordMapBtn : MonoBehaviour {

    [HideInInspector]
    public UIManager manager;

    string curlevel;

    public Text levelcodetext;

    public List<string> btnindex = new List<string>();
    public List<Button> relateitems = new List<Button>();
    public List<Text> relateitems_code = new List<Text>();

    public Sprite lightpic;
    public Sprite darkpic;

    public void SelectRecordLevel()
    {
        SoundManager.GetInstance().Select();
        // curlevel is the code text stored by Init, parsed here as a level number, so Init must
        // run first.
        manager.SelectTargetSolution(int.Parse(curlevel));
        manager.HideSomaMap();
    }
    //relation item
    public void SelectRelateLevel(int index)
    {
        SoundManager.GetInstance().Click();
        manager.SelectRelateSolution(int.Parse(curlevel),index);
        manager.HideSomaMap();
    }
    public void Init(string code ,List<RelationShip> relation,UIManager _manager)
    {
        
        curlevel = code;
        // Cleared so OnEnable checks only the current relations.
        btnindex.Clear();
        levelcodetext.text = curlevel;
        manager = _manager;
        // relateitems and relateitems_code need at least relation.Count entries; two relations
        // with four buttons show buttons 0 and 1 and hide 2 and 3.
        for (int x=0;x<relation.Count;x++)
        {
            btnindex.Add(relation[x].code);
            relateitems[x].gameObject.SetActive(true);
            relateitems_code[x].text = relation[x].code;
            if (manager.levelrecorddata.ContainsKey(btnindex[x]))
            {
                relateitems[x].image.sprite = lightpic;
            }
            else{
                relateitems[x].image.sprite = darkpic;
            }
        }
        for(int x= relation.Count;x<relateitems.Count;x++)
        {
            relateitems[x].gameObject.SetActive(false);
        }
    }
    private void OnEnable()
    {
        for (int x = 0; x < btnindex.Count; x++)
        {
            if (manager.levelrecorddata.ContainsKey(btnindex[x]))
            {
                relateitems[x].image.sprite = lightpic;
            }
            else
            {
                relateitems[x].image.sprite = darkpic;
            }
        }
    }

}
