/*
 * Pages through a list of help pages, showing only the page at pageindex and hiding the rest.
 * Start shows page 0 and disables the back button. Click_Last and Click_Next move one page and
 * update which buttons can be pressed. Those button states are what keep pageindex inside the
 * list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HelpManager : MonoBehaviour {
    public List<GameObject> helppages = new List<GameObject>();

    public Button lastbtn;

    public Button nextbtn;

    int pageindex = 0;
    // Use this for initialization
    void Start () {
        lastbtn.interactable = false;
        nextbtn.interactable = true;
        pageindex = 0;
        // Every page is set explicitly, so pages left active in the scene are hidden.
        for(int x=0;x<helppages.Count;x++)
        {
            if(x==pageindex)
            {
                helppages[x].SetActive(true);
            }else
            {
                helppages[x].SetActive(false);
            }
        }
	}
	
	public void Click_Last()
    {
        nextbtn.interactable = true;
        pageindex--;
        // Reaching the first page disables back, so pageindex cannot go below zero.
        if(pageindex==0)
        {
            lastbtn.interactable = false;
        }
        for (int x = 0; x < helppages.Count; x++)
        {
            if (x == pageindex)
            {
                helppages[x].SetActive(true);
            }
            else
            {
                helppages[x].SetActive(false);
            }
        }
    }
    public void Click_Next()
    {
        lastbtn.interactable = true;
        pageindex++;
        // With three pages, reaching index 2 disables next.
        if (pageindex == helppages.Count-1)
        {
            nextbtn.interactable = false;
        }
        for (int x = 0; x < helppages.Count; x++)
        {
            if (x == pageindex)
            {
                helppages[x].SetActive(true);
            }
            else
            {
                helppages[x].SetActive(false);
            }
        }
    }
}
