/*
 * Runs a 27-cell puzzle board. The player picks one of seven pieces or the eraser and writes it
 * into cells, and the class keeps per-piece counts, button states, block materials and the links
 * drawn between equal neighbouring cells. Once every cell is filled, CheckAnswer converts the grid
 * to letters and passes it to SomaGameManager. A correct answer is saved as a numeric code in
 * PlayerPrefs under LEVELRECORD, and its related solutions are laid out on a circle. Saved codes
 * feed a scrolling button strip and a paged list of 480 slots, and SelectRelateSolution loads a
 * stored solution, erases the pieces named by a relation and shows what remains in preview models.
 * answermap, curval and curindex are the state every input path shares, and Init must run before
 * any cell is written.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Owns the 27-cell answer grid, the piece counters, the saved list of solved puzzles, the relation
/// view and the partial-puzzle previews. Every cell list below (answermap, blackbtns, blackbgs,
/// blocks) is indexed by the same cell number, 0 to 26.
/// </summary>
public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Indexed like valuestore: entries 0 to 6 are the pieces and entry 7 is the eraser. Init and
    /// InputVal switch interactable on these to show which pieces still have room, and
    /// SetValueButton relabels only the first seven.
    /// </summary>
    public List<Button> valuebtns = new List<Button>();
    /// <summary>
    /// One editor per cell, 0 to 26. Init gives each editor its cell number and this manager, and
    /// every fill loop in this class calls AutoWriteMap on these editors right after a PickValue.
    /// </summary>
    public List<SomaMapEditor> blackbtns = new List<SomaMapEditor>();
    /// <summary>
    /// Cell backgrounds. InputVal recolours them from colorstore with the same index it uses for
    /// the block material, so an erased cell turns grey.
    /// </summary>
    public List<Image> blackbgs = new List<Image>();

    /// <summary>
    /// The value in each cell: a digit string in IndexMode, a letter in ColorMode, or empty.
    /// CheckLineState and the full-grid test in InputVal compare these strings directly, so all
    /// cells must be in the same form at once, which SetValueButton ensures.
    /// </summary>
    public List<string> answermap = new List<string>();

    /// <summary>
    /// Source for linedictionary. Init adds each entry under its linecode.
    /// </summary>
    public BlockLine[] blocklines;
    /// <summary>
    /// Placed-cell count per piece, indices 0 to 6. InputVal raises an entry when a piece is
    /// written and lowers the old piece's entry when a filled cell is overwritten. CleanMap sets
    /// the green entry to 4 directly.
    /// </summary>
    public List<int> restblocknumlist = new List<int>();
    /// <summary>
    /// Indexed by piece index 0 to 6, with index 7 as the eraser, which writes an empty string.
    /// PickValue reads this list in colour mode, so its order must match ConvertIndexToColor: piece
    /// index i is written as digit i + 1.
    /// </summary>
    private List<string> valuestore = new List<string>() { "W", "Y", "G", "O", "L", "R", "B", "" };
    /// <summary>
    /// Materials for the 3D blocks, indexed 0 to 7 like colorstore. Entry 7 is put on every block
    /// by Init and on any cell the eraser writes.
    /// </summary>
    public List<Material> matstore = new List<Material>();
    /// <summary>
    /// Same 0 to 7 order as valuestore and matstore. Index 7 is the grey used for an empty cell's
    /// background.
    /// </summary>
    private List<Color> colorstore = new List<Color>()
    { new Color32(230, 230, 230, 255), Color.yellow, Color.green, new Color32(255,165,000, 255), Color.blue, Color.red,Color.black, Color.gray };
    /// <summary>
    /// Decides whether PickValue produces digits or letters. Change it only through SetValueButton,
    /// which also converts the stored cells and the current pick; assigning it alone would leave
    /// answermap in the old form.
    /// </summary>
    public InputStyle curinputmode;
    /// <summary>
    /// One rendered block per cell, in the same 0 to 26 order as answermap.
    /// </summary>
    public List<GameObject> blocks = new List<GameObject>();
    /// <summary>
    /// Keys are "a_b" with the smaller cell number first, for example "4_13". CheckLineState looks
    /// up these exact strings, so every BlockLine's linecode must match one of them. Init rebuilds
    /// this map with Add, so two lines with the same code would throw.
    /// </summary>
    public Dictionary<string, BlockLine> linedictionary = new Dictionary<string, BlockLine>();
    /// <summary>
    /// The preview slots filled by SelectRelateSolution. Slot 0 takes the chosen relation and later
    /// slots are used in order, so there must be at least one. Start hides all of them.
    /// </summary>
    [Space(20)]
    public List<SomaModelController> similarmodels = new List<SomaModelController>();

    /// <summary>
    /// The numeric values are cast to and from int in ChangeInputStyle and SetValueButton.
    /// IndexMode must stay 0 and ColorMode must stay 1.
    /// </summary>
    public enum InputStyle
    {
        IndexMode,
        ColorMode
    }
    //本地记录
    public Dictionary<string, int> levelrecorddata = new Dictionary<string, int>();
    /// <summary>
    /// Cloned once for each saved code by AddNewLevelRecord. It must carry a RecordMapBtn component
    /// and a RectTransform.
    /// </summary>
    public GameObject recorditembtnprefab;
    /// <summary>
    /// The scrolling strip that record buttons are parented to. AddNewLevelRecord widens its right
    /// offset as buttons are added.
    /// </summary>
    public RectTransform recordlistcontainer;
    public GameObject SomaMap;

    /// <summary>
    /// 获取本地已经解出记录
    /// </summary>
    public void GetLocalLevelMap()
    {
        // The saved list is one comma-separated string of solution codes, for example "3,17,240".
        // A missing key is created as empty, so later reads in SaveSlovedLevel always find a
        // string.
        string code = string.Empty;
        if (PlayerPrefs.HasKey("LEVELRECORD"))
        {
            code = PlayerPrefs.GetString("LEVELRECORD");
        }
        else
        {
            code = string.Empty;
            PlayerPrefs.SetString("LEVELRECORD", code);
        }
        // Splitting an empty string gives one empty element, which the IsNullOrEmpty test skips,
        // so a fresh save yields no keys. Add throws on a repeated code, so each code must appear
        // once in the stored string; SaveSlovedLevel keeps it that way by checking memory before
        // appending.
        string[] arr = code.Split(',');
        for (int i = 0; i < arr.Length; i++)
        {
            if (!string.IsNullOrEmpty(arr[i]))
            {
                levelrecorddata.Add(arr[i], 0);
            }
        }
        //这里可能要等一下模型数据从配置文件得到
        StartCoroutine(InitRecordLevelMap());
    }
    /// <summary>
    /// 存储当前解启动过的记录
    /// </summary>
    /// <param name="code"></param>
    private void SaveSlovedLevel(string code)
    {
        // A code that is already in memory is neither appended nor given a second button, so
        // solving the same puzzle again leaves the saved string unchanged.
        if (levelrecorddata.ContainsKey(code))
        {
            return;
        }
        // The key goes in before AddNewLevelRecord runs, so the width calculation there already
        // counts the new button.
        levelrecorddata.Add(code, 0);
        string localdata = PlayerPrefs.GetString("LEVELRECORD");
        // With an empty store, the code becomes the whole string. Otherwise it is appended after a
        // comma: "3" plus code "17" gives "3,17". This matches the Split(',') that
        // GetLocalLevelMap uses to read the string back.
        if (localdata == string.Empty)
        {
            localdata = code;
        }
        else
        {
            localdata = localdata + "," + code;
        }
        PlayerPrefs.SetString("LEVELRECORD", localdata);
        AddNewLevelRecord(code);
        // 480 is the total shown to the player. It matches the 20 record pages of 24 solutions
        // each (20 × 24 = 480).
        recordleveltext.text = levelrecorddata.Count + "/480";
    }

    #region 记录按钮
    /// <summary>
    /// Shows the solved count out of 480. It is set both after loading and after each new save.
    /// </summary>
    public Text recordleveltext;
    /// <summary>
    /// Set once the saved buttons have been built. It keeps the coroutine from adding them again if
    /// it is started a second time.
    /// </summary>
    bool recordinited;
    /// <summary>
    /// A 480-character mask that the page methods rebuild. Character n is "1" when code n has been
    /// solved and "0" otherwise.
    /// </summary>
    private string currecorddata;
    /// <summary>
    /// Waits one frame at a time until SomaGameManager is ready. The recordinited flag keeps a
    /// second run from adding the buttons again.
    /// </summary>
    IEnumerator InitRecordLevelMap()
    {
        // Polls once per frame. Nothing below this loop runs, and no saved buttons appear, until
        // the game manager's ready flag turns true.
        while (SomaGameManager.GetInstance().ready == false)
        {
            yield return null;
        }
        if (recordinited == false)
        {
            // Copies the keys first because AddNewLevelRecord reads levelrecorddata.Count while
            // the buttons are being added.
            List<string> arr = new List<string>(levelrecorddata.Keys);
            for (int i = 0; i < arr.Count; i++)
            {
                AddNewLevelRecord(arr[i]);
            }
            recordinited = true;
            // The total comes from the copied key list, which holds the same codes as
            // levelrecorddata at this point.
            recordleveltext.text = arr.Count + "/480";
        }
    }
    /// <summary>
    /// 从生成试题button并放置到滑动空间
    /// </summary>
    /// <param name="code"></param>
    private void AddNewLevelRecord(string code)
    {
        // Builds one button for one code. int.Parse requires the code to be a plain number, and
        // the same number is used to fetch the relation list that RecordMapBtn.Init receives.
        GameObject go = GameObject.Instantiate(recorditembtnprefab);
        go.transform.SetParent(recordlistcontainer, false);
        go.GetComponent<RecordMapBtn>().Init(code, SomaGameManager.GetInstance().standardrelation(int.Parse(code)), this);
        // Each button is 100 units wide and as tall as the strip. The width calculation below
        // relies on this 100.
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(100, recordlistcontainer.rect.height);

        //滑动列表的尺寸设置
        if (recordlistcontainer.rect.width < levelrecorddata.Count * 100)
        {
            // When the buttons need more room than the strip has, its right edge is moved to the
            // total button width minus the parent's width. For example, 12 buttons need 1200
            // units, so with a parent 800 wide offsetMax.x becomes 400.
            recordlistcontainer.offsetMax = new Vector2(
                (levelrecorddata.Count * 100) - recordlistcontainer.parent.GetComponent<RectTransform>().rect.width, 0);
        }
    }
    /// <summary>
    /// Clears only the stored string. levelrecorddata and the buttons already built stay as they
    /// are until the next load.
    /// </summary>
    public void CleanLevelRecord()
    {
        PlayerPrefs.SetString("LEVELRECORD", string.Empty);
    }
    #endregion
    public void ShowSomaMap()
    {
        SomaMap.SetActive(true);
    }
    public void HideSomaMap()
    {
        SomaMap.SetActive(false);
    }
    /// <summary>
    /// Parent of the fixed page slots that GetLocalLevelButtons collects.
    /// </summary>
    public GameObject levelbtncontainer;
    /// <summary>
    /// Page slots in hierarchy order. Slot i shows code i + 24 × the current page.
    /// </summary>
    List<ItemRecordLevelBtn> levelrecordbtns=new List<ItemRecordLevelBtn>();
    /// <summary>
    /// 获取本地记录的button
    /// </summary>
    private void GetLocalLevelButtons()
    {
        // Collects every ItemRecordLevelBtn under the container in hierarchy order and numbers
        // them 0, 1, 2 and so on. Clearing the list first keeps a second call from adding the
        // slots twice.
        levelrecordbtns.Clear();
        levelrecordbtns.AddRange(levelbtncontainer.GetComponentsInChildren<ItemRecordLevelBtn>());
        for (int i = 0; i < levelrecordbtns.Count; i++)
        {
            levelrecordbtns[i].Init(i);
            levelrecordbtns[i].manager = this;
        }
    }
    public GameObject recordpanel;
    //当前选中的地图页数(页数*每页解数=该页开始题号)
    private int currecordmapindex;
    /// <summary>
    /// page_lastbtn and page_nextbtn are switched off at page 0 and page 19 by
    /// SetPageBtnInteractive.
    /// </summary>
    public Button page_lastbtn;
    public Button page_nextbtn;
    public List<Image> pageindexbtns = new List<Image>();
    /// <summary>
    /// 记录的选中页
    /// </summary>
    private void SetPageIndexShow()
    {
        // Greys every page tab and then lights the current one. The colours are the same pair used
        // by the value buttons and the layer tabs.
        for (int i = 0; i < pageindexbtns.Count; i++)
        {
            pageindexbtns[i].color = hidelayerbgcolor;
        }
        // pageindexbtns needs an entry for every page index that can be reached, 0 to 19.
        pageindexbtns[currecordmapindex].color = showlayerbgcolor;
    }
    /// <summary>
    /// 根据当前选中的页数切换解列表
    /// </summary>
    /// <param name="state"></param>
    public void SwitchRecordMapPage(int state)
    {
        // A negative step moves back, a positive one moves forward, and 0 only redraws.
        // SetPageBtnInteractive pulls the result back into 0 to 19.
        currecordmapindex += state;
        // Rebuilt on every page change, so codes solved since the last redraw appear. Each number
        // is looked up as its decimal string, the same form the codes are saved in. For example,
        // keys "0" and "2" give "101" followed by 477 zeros.
        currecorddata = string.Concat(Enumerable.Range(0, 480).Select(i => levelrecorddata.ContainsKey(i.ToString()) ? "1" : "0"));
        SetPageIndexShow();
        // This clamps currecordmapindex, and it runs before the loop below uses that index to read
        // currecorddata.
        SetPageBtnInteractive();
        // Slot i on page p reads mask character i + 24p. On page 19 the slot index must stay below
        // 24 to remain inside the 480 characters, so there can be at most 24 slots.
        for (int i = 0; i < levelrecordbtns.Count; i++)
        {
            // The absolute solution number is the slot plus the page start. For example, slot 5 on
            // page 2 is 5 + 48 = 53.
            levelrecordbtns[i].Init(i + currecordmapindex * 24);
            levelrecordbtns[i].SetBtnState(currecorddata[i + currecordmapindex * 24].ToString());
        }
    }
    /// <summary>
    /// Jumps straight to a page instead of stepping by a delta.
    /// </summary>
    public void SelectRecordMapPage(int state)
    {
        // Takes the page number as given. SetPageBtnInteractive clamps it to 0 to 19 before the
        // mask is read.
        currecordmapindex = state;
        currecorddata = string.Concat(Enumerable.Range(0, 480).Select(i => levelrecorddata.ContainsKey(i.ToString()) ? "1" : "0"));
        SetPageIndexShow();
        SetPageBtnInteractive();
        for (int i = 0; i < levelrecordbtns.Count; i++)
        {
            levelrecordbtns[i].Init(i + currecordmapindex * 24);
            levelrecordbtns[i].SetBtnState(currecorddata[i + currecordmapindex * 24].ToString());
        }
    }
    /// <summary>
    /// Clamps the page to 0 to 19 and turns off the arrow at either end. The callers run this after
    /// SetPageIndexShow, so the highlight uses the page value from before the clamp.
    /// </summary>
    private void SetPageBtnInteractive()
    {
        //控制左右选择按钮的可交互状态
        if (currecordmapindex <= 0)
        {
            currecordmapindex = 0;
            page_lastbtn.interactable = false;
        }
        else
        {
            page_lastbtn.interactable = true;
        }
        // 19 is the last page: 20 pages of 24 slots cover the 480 codes.
        if (currecordmapindex >= 19)
        {
            currecordmapindex = 19;
            page_nextbtn.interactable = false;
        }
        else
        {
            page_nextbtn.interactable = true;
        }
    }
    public void GetStandardRelation(int index)
    {
        // Closes the record list and shows the relations of a stored solution by its number,
        // whether or not that solution has been solved.
        HideRecordMap();
        List<RelationShip> relation = SomaGameManager.GetInstance().standardrelation(index);
        ShowRelationShip(index, relation);
    }
    /// <summary>
    /// 显示隐藏记录
    /// </summary>
    public void SwitchRecordMap()
    {
        recordpanel.SetActive(!recordpanel.activeSelf);
    }
    public void ShowRecordMap()
    {
        // A step of 0 redraws the current page without moving.
        SwitchRecordMapPage(0);
    }
    public void HideRecordMap()
    {
        recordpanel.SetActive(false);
    }
    /// <summary>
    /// Fills the grid with a stored solution. Each letter is turned into its 1-based digit and then
    /// into the 0-based piece index PickValue expects. For example, "O" becomes "4", which becomes
    /// index 3.
    /// </summary>
    public void GetStandardSolution(int index)
    {
        HideRecordMap();
        // answerlist entries are letter strings with one letter per cell in cell order, so letter
        // i goes to cell i.
        string answer = SomaGameManager.GetInstance().answerlist[index];
        for (int i = 0; i < answer.Length; i++)
        {
            // Letters become digits so int.Parse can read them, and any other character passes
            // through unchanged and makes int.Parse throw. PickValue then turns the index back
            // into a digit or a letter for the current mode.
            int a = int.Parse(ConvertColorToIndex(answer[i].ToString()));
            PickValue(a - 1);
            blackbtns[i].AutoWriteMap();
        }
    }
    // Use this for initialization
    public void Start()
    {
        // Init must run before the saved records are loaded, because it builds answermap and the
        // line map that later input relies on.
        Init();
        GetLocalLevelButtons();
        // GetLocalLevelButtons runs first so the page slots exist before any page is drawn. The
        // record panel starts closed.
        HideRecordMap();
        GetLocalLevelMap();
        // The preview models stay hidden until SelectRelateSolution turns on the ones it fills.
        for (int i = 0; i < similarmodels.Count; i++)
        {
            similarmodels[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// pressedescape and escapetimer hold the two-second window that a first Escape press opens.
    /// </summary>
    private bool pressedescape;
    private float escapetimer;
    public GameObject escapepanel;
    // Update is called once per frame
    void Update()
    {
        // The first Escape shows the panel and opens a two-second window, and a second Escape
        // inside that window quits.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (pressedescape)
            {
                Application.Quit();
                pressedescape = false;
                escapepanel.SetActive(false);
            }
            else
            {
                pressedescape = true;
                escapetimer = 2;
                escapepanel.SetActive(true);
            }
        }
        // The timer also counts down on the same frame as the first press. Once it drops below
        // zero, the window closes and the panel hides, so the next Escape starts over.
        if (pressedescape)
        {
            escapetimer -= Time.deltaTime;
            if (escapetimer < 0)
            {
                pressedescape = false;
                escapepanel.SetActive(false);
            }
        }

    }
    public void QuitGame()
    {
        Application.Quit();
    }
    /// <summary>
    /// 状态重置
    /// </summary>
    public void Init()
    {
        // Selects the eraser so that the first AutoWriteMap pass writes empty cells.
        PickValue(7);
        // answermap is rebuilt one entry at a time, and each entry is added just before
        // AutoWriteMap is called on its cell. The cell numbers and the manager reference set here
        // are what the editors carry for every later write.
        answermap.Clear();
        for (int i = 0; i < 27; i++)
        {
            answermap.Add(string.Empty);
            blackbtns[i].mapindex = i;
            blackbtns[i].manager = this;
            blackbtns[i].AutoWriteMap();
        }
        for (int i = 0; i < blocks.Count; i++)
        {
            // Every block gets the empty material (index 7), whatever the eraser pass above
            // produced.
            blocks[i].GetComponent<Renderer>().material = matstore[7];
        }
        // Always starts in IndexMode (0).
        SetValueButton(0);
        // The counters are zeroed after the eraser pass, so the green writes below start from
        // zero.
        restblocknumlist.Clear();
        for (int i = 0; i < 7; i++)
        {
            restblocknumlist.Add(0);
        }
        // Eight value buttons: seven pieces plus the eraser.
        for (int i = 0; i < 8; i++)
        {
            valuebtns[i].interactable = true;
        }
        // The line map is rebuilt before the preset green cells are written, because writing a
        // cell looks up its links.
        linedictionary = new Dictionary<string, BlockLine>();
        for (int i = 0; i < blocklines.Length; i++)
        {
            linedictionary.Add(blocklines[i].linecode, blocklines[i]);
        }
        // Green (piece index 2) is fixed on cells 22, 24, 25 and 26. That is 4 cells, the full
        // count for that colour, so the green button is turned off.
        PickValue(2);
        blackbtns[22].AutoWriteMap();
        blackbtns[24].AutoWriteMap();
        blackbtns[25].AutoWriteMap();
        blackbtns[26].AutoWriteMap();
        valuebtns[2].interactable = false;
    }
    /// <summary>
    /// 清空地图
    /// </summary>
    public void CleanMap()
    {
        // Unlike Init, this keeps the input mode, the line map and the other piece counters as
        // they are. Only the green count is set, to 4, matching the four fixed green cells.
        PickValue(7);
        for (int i = 0; i < 27; i++)
        {
            blackbtns[i].AutoWriteMap();
        }
        PickValue(2);
        blackbtns[22].AutoWriteMap();
        blackbtns[24].AutoWriteMap();
        blackbtns[25].AutoWriteMap();
        blackbtns[26].AutoWriteMap();
        restblocknumlist[2] = 4;
        valuebtns[2].interactable = false;
    }
    /// <summary>
    /// Swaps the display between digits and letters. Each cell's stored value is converted too.
    /// </summary>
    public void ChangeInputStyle()
    {
        switch (curinputmode)
        {
            case InputStyle.IndexMode:
                SetValueButton((int)InputStyle.ColorMode);
                break;
            case InputStyle.ColorMode:
                SetValueButton((int)InputStyle.IndexMode);
                break;
        }
    }
    /// <summary>
    /// Rewrites every stored cell value and the current selection into the new form, so answermap
    /// holds only one form at a time. Empty cells pass through the converters unchanged.
    /// </summary>
    private void SetValueButton(int state)
    {
        // The cast follows the enum values: 0 is IndexMode and 1 is ColorMode.
        curinputmode = (InputStyle)state;

        switch (curinputmode)
        {
            case InputStyle.IndexMode:
                for (int i = 0; i < answermap.Count; i++)
                {
                    // Converting in the same direction twice changes nothing, because each
                    // converter returns anything it does not recognise unchanged. For example,
                    // ConvertIndexToColor turns "4" into "O" and leaves "O" as "O".
                    answermap[i] = ConvertColorToIndex(answermap[i]);
                    blackbtns[i].SetBtnShow(answermap[i]);
                }
                // curval is converted too, so a pick made before the switch still matches
                // answermap's new form in InputVal's equality test.
                curval = ConvertColorToIndex(curval);
                for (int i = 0; i < 7; i++)
                {
                    // Button labels become 1 to 7. The eraser button at index 7 keeps its own
                    // label.
                    valuebtns[i].GetComponentInChildren<Text>().text = (i + 1).ToString();
                }
                break;
            case InputStyle.ColorMode:
                for (int i = 0; i < answermap.Count; i++)
                {
                    answermap[i] = ConvertIndexToColor(answermap[i]);
                    blackbtns[i].SetBtnShow(answermap[i]);
                }
                curval = ConvertIndexToColor(curval);
                for (int i = 0; i < 7; i++)
                {
                    // Buttons 0 to 6 are labelled W, Y, G, O, L, R and B.
                    valuebtns[i].GetComponentInChildren<Text>().text =
                        ConvertIndexToDefaultColor(i + 1);
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Label text for value button index + 1. Any value outside 1 to 7 gives an empty string.
    /// </summary>
    private string ConvertIndexToDefaultColor(int index)
    {
        string cur = string.Empty;
        switch (index)
        {
            case 1: cur = "W"; break;
            case 2: cur = "Y"; break;
            case 3: cur = "G"; break;
            case 4: cur = "O"; break;
            case 5: cur = "L"; break;
            case 6: cur = "R"; break;
            case 7: cur = "B"; break;
        }
        return cur;
    }
    /// <summary>
    /// 按钮索引到颜色的转换
    /// </summary>
    /// <returns></returns>
    private string ConvertIndexToColor(string code)
    {
        // Digits 1 to 7 map to the seven letters. Anything else, including the empty string and
        // letters that are already converted, is returned unchanged.
        switch (code)
        {
            case "1": code = "W"; break;
            case "2": code = "Y"; break;
            case "3": code = "G"; break;
            case "4": code = "O"; break;
            case "5": code = "L"; break;
            case "6": code = "R"; break;
            case "7": code = "B"; break;
            default: break;
        }
        return code;
    }
    /// <summary>
    /// 颜色到按钮索引的转换
    /// </summary>
    /// <returns></returns>
    public string ConvertColorToIndex(string code)
    {
        // The inverse of ConvertIndexToColor, and it also returns unrecognised input as it is, so
        // an empty cell stays empty.
        switch (code)
        {
            case "W": code = "1"; break;
            case "Y": code = "2"; break;
            case "G": code = "3"; break;
            case "O": code = "4"; break;
            case "L": code = "5"; break;
            case "R": code = "6"; break;
            case "B": code = "7"; break;
            default: break;
        }
        return code;
    }
    /// <summary>
    /// 选择一个值
    /// </summary>
    public void PickValue(int index)
    {
        // index runs from 0 to 7. 7 is the eraser and gives an empty curval in either mode. In
        // IndexMode, index 3 gives "4"; in ColorMode it gives valuestore[3], which is "O".
        curindex = index;
        if (curindex == 7)
        {
            curval = string.Empty;
        }
        else
        {
            switch (curinputmode)
            {
                case InputStyle.IndexMode:
                    //需要一个数值变更
                    curval = (index + 1).ToString();
                    break;
                case InputStyle.ColorMode:
                    curval = valuestore[index];
                    break;
                default: break;
            }
        }

        // bgValueBtns needs an entry at index, so at least 8 entries to cover the eraser. Every
        // highlight is greyed first and then only the picked one is lit.
        for (int i = 0; i < bgValueBtns.Length; i++)
        {
            bgValueBtns[i].color = hidelayerbgcolor;
        }
        bgValueBtns[index].color = showlayerbgcolor;
    }
    /// <summary>
    /// The string InputVal writes into a cell. It is in the current mode's form, or empty for the
    /// eraser or when there is no pick.
    /// </summary>
    public string curval;
    /// <summary>
    /// Piece index of the current pick: 7 for the eraser, or -1 after a piece reaches its limit.
    /// InputVal ignores taps while it is -1.
    /// </summary>
    public int curindex;
    /// <summary>
    /// One highlight per value button, indexed like valuebtns.
    /// </summary>
    public Image[] bgValueBtns;
    /// <summary>
    /// 放置当前选中的数值
    /// </summary>
    public void InputVal(int index)
    {
        if (curindex == -1)
        {
            //当前并没有选择比选值
            return;
        }
        // Writing a cell with the value it already holds returns here, so one cell never raises a
        // counter twice. An empty cell tapped with the eraser also stops here.
        if (answermap[index] == curval)
        {
            return;
        }

        //减去当前内容的数值
        if (answermap[index] != string.Empty)
        {
            // Both the digit and the letter form are matched because the old value may have been
            // written in either mode. Each branch frees one slot for that piece and turns its
            // button back on, which may have been switched off at the limit.
            if (answermap[index] == "1" || answermap[index] == "W")
            {
                restblocknumlist[0] = restblocknumlist[0] - 1;
                valuebtns[0].interactable = true;
            }
            else if (answermap[index] == "2" || answermap[index] == "Y")
            {
                restblocknumlist[1] = restblocknumlist[1] - 1;
                valuebtns[1].interactable = true;
            }
            else if (answermap[index] == "3" || answermap[index] == "G")
            {
                restblocknumlist[2] = restblocknumlist[2] - 1;
                valuebtns[2].interactable = true;
            }
            else if (answermap[index] == "4" || answermap[index] == "O")
            {
                restblocknumlist[3] = restblocknumlist[3] - 1;
                valuebtns[3].interactable = true;
            }
            else if (answermap[index] == "5" || answermap[index] == "L")
            {
                restblocknumlist[4] = restblocknumlist[4] - 1;
                valuebtns[4].interactable = true;
            }
            else if (answermap[index] == "6" || answermap[index] == "R")
            {
                restblocknumlist[5] = restblocknumlist[5] - 1;
                valuebtns[5].interactable = true;
            }
            else if (answermap[index] == "7" || answermap[index] == "B")
            {
                restblocknumlist[6] = restblocknumlist[6] - 1;
                valuebtns[6].interactable = true;
            }
        }
        //设置当前选中的数值
        answermap[index] = curval;
        // curindex indexes both matstore and colorstore, so each needs eight entries. The eraser's
        // 7 gives the empty material and the grey background.
        blocks[index].GetComponent<Renderer>().material = matstore[curindex];
        blackbgs[index].color = colorstore[curindex];
        // Erasing leaves the grid incomplete, so the check button is turned off. The eraser has no
        // count to increase.
        if (curindex == 7)
        {
            // Erasing turns the check button off and still refreshes the links, because removing a
            // value can break a match with a neighbour.
            checkAnswerBtn.interactable = false;
            CheckLineState(index);
            return;
        }
        // Links are refreshed before the limit test below, which may set curindex to -1. Running
        // them first means the lines get the index of the piece just written.
        CheckLineState(index);
        //添加新增的数值数目记录
        restblocknumlist[curindex] = restblocknumlist[curindex] + 1;
        // White is limited to 3 cells and every other colour to 4, which makes 3 + 6 × 4 = 27, the
        // whole grid. Reaching the limit disables that colour's button and clears the selection,
        // so the next tap needs a new pick.
        if (curindex == 0 && restblocknumlist[curindex] >= 3)
        {
            valuebtns[0].interactable = false;
            curindex = -1;
            curval = string.Empty;
        }
        else if (restblocknumlist[curindex] >= 4)
        {
            // For every piece other than white the limit is 4. A white count below 3 also reaches
            // this test, but it cannot be 4 or more here.
            valuebtns[curindex].interactable = false;
            curindex = -1;
            curval = string.Empty;
        }
        // The answer can only be checked once none of the 27 cells is empty.
        bool b = true;
        for (int i = 0; i < answermap.Count; i++)
        {
            if (string.IsNullOrEmpty(answermap[i]))
            {
                b = false;
            }
        }
        // A single empty cell anywhere keeps the button off.
        checkAnswerBtn.interactable = b;

    }
    //底部BUTTON用于显示不同层级
    public Transform[] maplayer;
    /// <summary>
    /// Tab backgrounds, one for each entry of maplayer and indexed the same way.
    /// </summary>
    public Image[] bgLayer;
    /// <summary>
    /// hidelayerbgcolor and showlayerbgcolor are shared by the layer tabs, the value button
    /// highlights and the page tabs.
    /// </summary>
    public Color hidelayerbgcolor;
    public Color showlayerbgcolor;
    /// <summary>
    /// Brings the chosen layer to the front by moving it last among its siblings, and highlights
    /// its tab.
    /// </summary>
    public void SelectMapLayer(int index)
    {
        maplayer[index].SetAsLastSibling();

        // maplayer and bgLayer are indexed together, so index must be valid in both arrays.
        for (int i = 0; i < bgLayer.Length; i++)
        {
            bgLayer[i].color = hidelayerbgcolor;
        }
        bgLayer[index].color = showlayerbgcolor;
    }
    //检测当前地图是否正确
    public Button checkAnswerBtn;
    public Button showRelationBtn;
    /// <summary>
    /// Converts every cell to letter form before checking, so the result does not depend on the
    /// input mode.
    /// </summary>
    public void CheckAnswer()
    {
        // A separate letter list is built so that answermap itself keeps its current form.
        List<string> cur = new List<string>();
        for (int i = 0; i < answermap.Count; i++)
        {
            cur.Add(ConvertIndexToColor(answermap[i]));
        }
        bool val = SomaGameManager.GetInstance().CheckSomaAnswer(cur);
        // The result panel starts whether or not the answer is right. Recording and the relation
        // view follow only on success.
        StartCoroutine(ShowCheckResult(val));
        if (val)
        {
            //这里说明已经解除，关联关系-再操作检测
            int curanswerval = SomaGameManager.GetInstance().curansindex;
            // When a code that is already recorded is solved again while a relation is being
            // previewed, the previous relation view is restored. Otherwise the code is saved,
            // which does nothing if it is already known, and its relations are shown.
            if (levelrecorddata.ContainsKey(curanswerval.ToString()) && relating)
            {
                //地图找到已经检测过的，同时这次解用到关系，那么需要重置关系选择
                //与已知解的关系
                TurnToLastSelectRelation();
            }
            else
            {
                //记录到本地并记录到内存中
                SaveSlovedLevel(curanswerval.ToString());
                // Read right after CheckSomaAnswer, like curansindex above, and handed to the
                // circle layout.
                List<RelationShip> relation = SomaGameManager.GetInstance().currelation;
                ShowRelationShip(curanswerval, relation);
            }

        }
    }
    //检测结果框
    public GameObject[] checkresults;
    /// <summary>
    /// Shows the pass or fail panel for half a second and then hides both panels.
    /// </summary>
    IEnumerator ShowCheckResult(bool val)
    {
        if (val)
        {
            // Index 0 is the pass panel and index 1 is the fail panel.
            checkresults[0].SetActive(true);
            checkresults[1].SetActive(false);
        }
        else
        {
            checkresults[1].SetActive(true);
            checkresults[0].SetActive(false);
        }
        // Each check starts its own coroutine, so when checks overlap, the first coroutine to
        // finish hides both panels.
        yield return new WaitForSeconds(0.5f);
        checkresults[0].SetActive(false);
        checkresults[1].SetActive(false);
    }
    #region 检测正确显示关联关系
    /// <summary>
    /// The relation panel. It is shown by ShowRelationShip and hidden once a solution or relation
    /// is picked from it.
    /// </summary>
    public GameObject relativePanel;
    /// <summary>
    /// Centre label that shows the solution number.
    /// </summary>
    public Text myitem;
    /// <summary>
    /// relateitems, relateitems_code and relateitems_relative are parallel lists: entry i is a
    /// circle item, its code label and its relation label.
    /// </summary>
    public List<GameObject> relateitems;
    public List<Text> relateitems_code;
    public List<Text> relateitems_relative;

    /// <summary>
    /// A copy of the relation list on screen, so later changes to the caller's list do not affect
    /// the labels that were read from it.
    /// </summary>
    List<RelationShip> myrelations = new List<RelationShip>();
    /// <summary>
    /// Solution number behind the current relation view. SelectTargetSolution and the one-argument
    /// SelectRelateSolution read it.
    /// </summary>
    int curselectsolution;
    /// <summary>
    /// lasttargetrecordindex and lasttargetrelateindex are the arguments of the last
    /// SelectRelateSolution call, which TurnToLastSelectRelation replays.
    /// </summary>
    int lasttargetrecordindex;
    int lasttargetrelateindex;
    /// <summary>
    /// 显示关联关系
    /// </summary>
    /// <param name="index"></param>
    /// <param name="relation"></param>
    private void ShowRelationShip(int index, List<RelationShip> relation)
    {
        curselectsolution = index;
        myrelations = new List<RelationShip>(relation);
        ShowRelationShip();
        myitem.text = index.ToString();
        int num = relation.Count;
        // Items are spread evenly around a circle. With 6 relations the step is 60 degrees and
        // item 2 sits at 120 degrees. An empty list gives an infinite step, but then the loop
        // below never runs.
        float angle = 360.0f / num;

        // The radius is 30% of the shorter screen side. On a 1920 by 1080 screen it is 324, so
        // item 2 above lands at about (-162, 281).
        float radius = Mathf.Min(Screen.width, Screen.height) * 0.3f;
        // The three item lists must each have at least relation.Count entries.
        for (int i = 0; i < relation.Count; i++)
        {
            relateitems[i].SetActive(true);
            relateitems_code[i].text = myrelations[i].code;
            // Solutions that have already been solved are shown in green.
            if (levelrecorddata.ContainsKey(myrelations[i].code))
            {
                relateitems[i].GetComponent<Image>().color = Color.green;
            }
            else
            {
                relateitems[i].GetComponent<Image>().color = Color.white;
            }
            relateitems_relative[i].text = myrelations[i].relation;
            float rad = Mathf.Deg2Rad * (angle * i);
            relateitems[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(
                radius * Mathf.Cos(rad), radius * Mathf.Sin(rad));
        }
        // Items beyond the relation count are hidden, so leftovers from a longer earlier list do
        // not stay visible.
        for (int i = relation.Count; i < relateitems.Count; i++)
        {
            relateitems[i].SetActive(false);
        }
    }
    public void ShowRelationShip()
    {
        relativePanel.SetActive(true);
    }
    public void HideRelationShip()
    {
        relativePanel.SetActive(false);
    }
    public void SelectTargetSolution(int code)
    {
        // The code is stored first because the parameterless overload reads curselectsolution.
        curselectsolution = code;
        SelectTargetSolution();
    }
    /// <summary>
    /// Clears the grid and fills it with the selected stored solution, then leaves relation mode.
    /// </summary>
    public void SelectTargetSolution()
    {
        // Leaving relation mode means that a later correct answer is saved and shown normally,
        // instead of replaying the last relation.
        relating = false;
        CleanMap();
        // A letter string with one letter per cell, filled the same way as in GetStandardSolution.
        string cur = SomaGameManager.GetInstance().answerlist[curselectsolution];
        for (int i = 0; i < cur.Length; i++)
        {
            int a = int.Parse(ConvertColorToIndex(cur[i].ToString()));
            PickValue(a - 1);
            blackbtns[i].AutoWriteMap();
        }
        HideRelationShip();
    }
    private void TurnToLastSelectRelation()
    {
        SelectRelateSolution(lasttargetrecordindex, lasttargetrelateindex);
    }
    /// <summary>
    /// True while a relation preview built by SelectRelateSolution is on the board. CheckAnswer
    /// reads it, and SelectTargetSolution clears it.
    /// </summary>
    bool relating;
    /// <summary>
    /// 显示选中题目的相关题目选中情况
    /// </summary>
    public void SelectRelateSolution(int recordindex, int relateindex)
    {
        // The arguments are kept so that TurnToLastSelectRelation can rebuild this same view.
        relating = true;
        lasttargetrecordindex = recordindex;
        lasttargetrelateindex = relateindex;

        // CleanMap resets the board and rewrites the green cells before the stored solution is
        // written over it.
        CleanMap();
        curselectsolution = recordindex;
        string cur = SomaGameManager.GetInstance().answerlist[curselectsolution];
        for (int i = 0; i < cur.Length; i++)
        {
            int a = int.Parse(ConvertColorToIndex(cur[i].ToString()));
            PickValue(a - 1);
            blackbtns[i].AutoWriteMap();
        }
        // relateindex selects an entry in the chosen solution's relation list. Its relation string
        // is a set of piece letters.
        RelationShip relation= SomaGameManager.GetInstance().answerrelation[curselectsolution][relateindex];
        string value= relation.relation;
        // The eraser is selected here, so the AutoWriteMap calls below clear the matched cells.
        PickValue(7);
        // Every cell whose piece letter appears in the relation string is erased. For example,
        // relation "WY" clears all white and yellow cells. ConvertIndexToColor lets the test work
        // in either input mode, and cells already erased become empty, so they match no later
        // letter.
        for (int i = 0; i < value.Length; i++)
        {
            for (int j = 0; j < answermap.Count; j++)
            {
                if (ConvertIndexToColor(answermap[j]) == value[i].ToString())
                {
                    blackbtns[j].AutoWriteMap();
                }
            }
        }
        HideRelationShip();
        //SOMA消六模块选择
        similarmodels[0].gameObject.SetActive(true);
        similarmodels[0].CleanModel();
        similarmodels[0].ShowPartPuzzle(cur, value);
        // Index of the next free preview slot.
        int curmodelindex = 1;
        SomaGameManager gamemanager = SomaGameManager.GetInstance();
        // Each other related solution that has already been solved is previewed too, but only when
        // every letter of its relation also appears in the chosen one. similarmodels must have a
        // slot for each preview that passes this test.
        for (int i = 0; i < gamemanager.answerrelation[curselectsolution].Count; i++)
        {
            if (i != relateindex)
            {
                bool needplace = true;

                RelationShip curtest = gamemanager.answerrelation[curselectsolution][i];
                if (levelrecorddata.ContainsKey(curtest.code))
                {
                    string curvl = curtest.relation;
                    // For example, a chosen relation "WYO" accepts another relation "WO" but
                    // rejects "WR", because R is not in it.
                    for (int j = 0; j < curvl.Length; j++)
                    {
                        if (!value.Contains(curvl[j].ToString()))
                        {
                            needplace = false;
                            break;
                        }
                    }
                    if (needplace)
                    {
                        similarmodels[curmodelindex].gameObject.SetActive(true);
                        similarmodels[curmodelindex].CleanModel();
                        // The preview uses the other solution's own letter string but the chosen
                        // relation's letters, so the same pieces are removed from both. int.Parse
                        // requires the relation's code to be a plain number.
                        similarmodels[curmodelindex].ShowPartPuzzle(gamemanager.answerlist[int.Parse(curtest.code)], value);
                        curmodelindex++;
                    }
                }
            }
        }
        // Hides the preview slots that were not used.
        for (int i = curmodelindex; i < similarmodels.Count; i++)
        {
            similarmodels[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 用按钮设置的选择关联关系
    /// </summary>
    public void SelectRelateSolution(int val)
    {
        // The record index is the solution currently shown in the relation panel.
        SelectRelateSolution(curselectsolution, val);
    }
    #endregion
    //显示按钮之间联系
    private void CheckLineState(int index)
    {
        // Each case compares one cell with the cells sharing a face with it. The neighbour sets
        // follow the numbering layer × 9 + row × 3 + column, so neighbours differ by 1 within a
        // row, by 3 within a layer and by 9 between layers. A pair with equal strings, including
        // two empty cells, gets curindex, and any other pair gets -1. The caller writes answermap
        // first, so the new value is the one compared.
        switch (index)
        {
            // Cell 0 is a corner and has only three links: along its row (1), down its layer (3)
            // and to the next layer (9).
            case 0:
                if (answermap[1] == answermap[0])
                {
                    linedictionary["0_1"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["0_1"].SetBtnShow(-1);
                }
                if (answermap[3] == answermap[0])
                {
                    linedictionary["0_3"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["0_3"].SetBtnShow(-1);
                }
                if (answermap[9] == answermap[0])
                {
                    linedictionary["0_9"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["0_9"].SetBtnShow(-1);
                }
                break;
            // Every link key appears under both of its cells, so "0_1" is also refreshed here and
            // writing either cell updates the line.
            case 1:
                if (answermap[0] == answermap[1])
                {
                    linedictionary["0_1"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["0_1"].SetBtnShow(-1);
                }
                if (answermap[2] == answermap[1])
                {
                    linedictionary["1_2"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["1_2"].SetBtnShow(-1);
                }
                if (answermap[4] == answermap[1])
                {
                    linedictionary["1_4"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["1_4"].SetBtnShow(-1);
                }
                if (answermap[10] == answermap[1])
                {
                    linedictionary["1_10"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["1_10"].SetBtnShow(-1);
                }
                break;
            // Cell 2 ends its row, so cell 3 is not a neighbour even though its number is
            // adjacent.
            case 2:
                if (answermap[1] == answermap[2])
                {
                    linedictionary["1_2"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["1_2"].SetBtnShow(-1);
                }
                if (answermap[5] == answermap[2])
                {
                    linedictionary["2_5"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["2_5"].SetBtnShow(-1);
                }
                if (answermap[11] == answermap[2])
                {
                    linedictionary["2_11"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["2_11"].SetBtnShow(-1);
                }
                break;
            case 3:
                if (answermap[0] == answermap[3])
                {
                    linedictionary["0_3"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["0_3"].SetBtnShow(-1);
                }
                if (answermap[4] == answermap[3])
                {
                    linedictionary["3_4"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["3_4"].SetBtnShow(-1);
                }
                if (answermap[6] == answermap[3])
                {
                    linedictionary["3_6"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["3_6"].SetBtnShow(-1);
                }
                if (answermap[12] == answermap[3])
                {
                    linedictionary["3_12"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["3_12"].SetBtnShow(-1);
                }
                break;
            // Cell 4 is the middle of the first layer and has five links, one more than an edge
            // cell.
            case 4:
                if (answermap[1] == answermap[4])
                {
                    linedictionary["1_4"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["1_4"].SetBtnShow(-1);
                }
                if (answermap[3] == answermap[4])
                {
                    linedictionary["3_4"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["3_4"].SetBtnShow(-1);
                }
                if (answermap[5] == answermap[4])
                {
                    linedictionary["4_5"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["4_5"].SetBtnShow(-1);
                }
                if (answermap[7] == answermap[4])
                {
                    linedictionary["4_7"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["4_7"].SetBtnShow(-1);
                }
                if (answermap[13] == answermap[4])
                {
                    linedictionary["4_13"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["4_13"].SetBtnShow(-1);
                }
                break;
            case 5:
                if (answermap[2] == answermap[5])
                {
                    linedictionary["2_5"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["2_5"].SetBtnShow(-1);
                }
                if (answermap[4] == answermap[5])
                {
                    linedictionary["4_5"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["4_5"].SetBtnShow(-1);
                }
                if (answermap[8] == answermap[5])
                {
                    linedictionary["5_8"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["5_8"].SetBtnShow(-1);
                }
                if (answermap[14] == answermap[5])
                {
                    linedictionary["5_14"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["5_14"].SetBtnShow(-1);
                }
                break;
            case 6:
                if (answermap[3] == answermap[6])
                {
                    linedictionary["3_6"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["3_6"].SetBtnShow(-1);
                }
                if (answermap[7] == answermap[6])
                {
                    linedictionary["6_7"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["6_7"].SetBtnShow(-1);
                }
                if (answermap[15] == answermap[6])
                {
                    linedictionary["6_15"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["6_15"].SetBtnShow(-1);
                }
                break;
            case 7:
                if (answermap[4] == answermap[7])
                {
                    linedictionary["4_7"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["4_7"].SetBtnShow(-1);
                }
                if (answermap[6] == answermap[7])
                {
                    linedictionary["6_7"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["6_7"].SetBtnShow(-1);
                }
                if (answermap[8] == answermap[7])
                {
                    linedictionary["7_8"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["7_8"].SetBtnShow(-1);
                }
                if (answermap[16] == answermap[7])
                {
                    linedictionary["7_16"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["7_16"].SetBtnShow(-1);
                }
                break;
            case 8:
                if (answermap[5] == answermap[8])
                {
                    linedictionary["5_8"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["5_8"].SetBtnShow(-1);
                }
                if (answermap[7] == answermap[8])
                {
                    linedictionary["7_8"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["7_8"].SetBtnShow(-1);
                }
                if (answermap[17] == answermap[8])
                {
                    linedictionary["8_17"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["8_17"].SetBtnShow(-1);
                }
                break;
            case 9:
                if (answermap[0] == answermap[9])
                {
                    linedictionary["0_9"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["0_9"].SetBtnShow(-1);
                }
                if (answermap[10] == answermap[9])
                {
                    linedictionary["9_10"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["9_10"].SetBtnShow(-1);
                }
                if (answermap[12] == answermap[9])
                {
                    linedictionary["9_12"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["9_12"].SetBtnShow(-1);
                }
                if (answermap[18] == answermap[9])
                {
                    linedictionary["9_18"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["9_18"].SetBtnShow(-1);
                }
                break;
            case 10:
                if (answermap[1] == answermap[10])
                {
                    linedictionary["1_10"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["1_10"].SetBtnShow(-1);
                }
                if (answermap[9] == answermap[10])
                {
                    linedictionary["9_10"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["9_10"].SetBtnShow(-1);
                }
                if (answermap[11] == answermap[10])
                {
                    linedictionary["10_11"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["10_11"].SetBtnShow(-1);
                }
                if (answermap[13] == answermap[10])
                {
                    linedictionary["10_13"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["10_13"].SetBtnShow(-1);
                }
                if (answermap[19] == answermap[10])
                {
                    linedictionary["10_19"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["10_19"].SetBtnShow(-1);
                }
                break;
            case 11:
                if (answermap[2] == answermap[11])
                {
                    linedictionary["2_11"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["2_11"].SetBtnShow(-1);
                }
                if (answermap[10] == answermap[11])
                {
                    linedictionary["10_11"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["10_11"].SetBtnShow(-1);
                }
                if (answermap[14] == answermap[11])
                {
                    linedictionary["11_14"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["11_14"].SetBtnShow(-1);
                }
                if (answermap[20] == answermap[11])
                {
                    linedictionary["11_20"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["11_20"].SetBtnShow(-1);
                }
                break;
            case 12:
                if (answermap[3] == answermap[12])
                {
                    linedictionary["3_12"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["3_12"].SetBtnShow(-1);
                }
                if (answermap[9] == answermap[12])
                {
                    linedictionary["9_12"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["9_12"].SetBtnShow(-1);
                }
                if (answermap[13] == answermap[12])
                {
                    linedictionary["12_13"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["12_13"].SetBtnShow(-1);
                }
                if (answermap[15] == answermap[12])
                {
                    linedictionary["12_15"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["12_15"].SetBtnShow(-1);
                }
                if (answermap[21] == answermap[12])
                {
                    linedictionary["12_21"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["12_21"].SetBtnShow(-1);
                }
                break;
            // Cell 13 is the centre of the cube and the only cell with six links.
            case 13:
                if (answermap[4] == answermap[13])
                {
                    linedictionary["4_13"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["4_13"].SetBtnShow(-1);
                }
                if (answermap[10] == answermap[13])
                {
                    linedictionary["10_13"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["10_13"].SetBtnShow(-1);
                }
                if (answermap[12] == answermap[13])
                {
                    linedictionary["12_13"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["12_13"].SetBtnShow(-1);
                }
                if (answermap[14] == answermap[13])
                {
                    linedictionary["13_14"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["13_14"].SetBtnShow(-1);
                }
                if (answermap[16] == answermap[13])
                {
                    linedictionary["13_16"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["13_16"].SetBtnShow(-1);
                }
                if (answermap[22] == answermap[13])
                {
                    linedictionary["13_22"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["13_22"].SetBtnShow(-1);
                }
                break;
            case 14:
                if (answermap[5] == answermap[14])
                {
                    linedictionary["5_14"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["5_14"].SetBtnShow(-1);
                }
                if (answermap[11] == answermap[14])
                {
                    linedictionary["11_14"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["11_14"].SetBtnShow(-1);
                }
                if (answermap[13] == answermap[14])
                {
                    linedictionary["13_14"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["13_14"].SetBtnShow(-1);
                }
                if (answermap[17] == answermap[14])
                {
                    linedictionary["14_17"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["14_17"].SetBtnShow(-1);
                }
                if (answermap[23] == answermap[14])
                {
                    linedictionary["14_23"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["14_23"].SetBtnShow(-1);
                }
                break;
            case 15:
                if (answermap[6] == answermap[15])
                {
                    linedictionary["6_15"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["6_15"].SetBtnShow(-1);
                }
                if (answermap[12] == answermap[15])
                {
                    linedictionary["12_15"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["12_15"].SetBtnShow(-1);
                }
                if (answermap[16] == answermap[15])
                {
                    linedictionary["15_16"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["15_16"].SetBtnShow(-1);
                }
                if (answermap[24] == answermap[15])
                {
                    linedictionary["15_24"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["15_24"].SetBtnShow(-1);
                }
                break;
            case 16:
                if (answermap[7] == answermap[16])
                {
                    linedictionary["7_16"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["7_16"].SetBtnShow(-1);
                }
                if (answermap[13] == answermap[16])
                {
                    linedictionary["13_16"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["13_16"].SetBtnShow(-1);
                }
                if (answermap[15] == answermap[16])
                {
                    linedictionary["15_16"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["15_16"].SetBtnShow(-1);
                }
                if (answermap[17] == answermap[16])
                {
                    linedictionary["16_17"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["16_17"].SetBtnShow(-1);
                }
                if (answermap[25] == answermap[16])
                {
                    linedictionary["16_25"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["16_25"].SetBtnShow(-1);
                }
                break;
            case 17:
                if (answermap[8] == answermap[17])
                {
                    linedictionary["8_17"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["8_17"].SetBtnShow(-1);
                }
                if (answermap[14] == answermap[17])
                {
                    linedictionary["14_17"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["14_17"].SetBtnShow(-1);
                }
                if (answermap[16] == answermap[17])
                {
                    linedictionary["16_17"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["16_17"].SetBtnShow(-1);
                }
                if (answermap[26] == answermap[17])
                {
                    linedictionary["17_26"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["17_26"].SetBtnShow(-1);
                }
                break;
            // Cell 18 starts the last layer, so it has no link nine cells further on.
            case 18:
                if (answermap[9] == answermap[18])
                {
                    linedictionary["9_18"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["9_18"].SetBtnShow(-1);
                }
                if (answermap[19] == answermap[18])
                {
                    linedictionary["18_19"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["18_19"].SetBtnShow(-1);
                }
                if (answermap[21] == answermap[18])
                {
                    linedictionary["18_21"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["18_21"].SetBtnShow(-1);
                }
                break;
            case 19:
                if (answermap[10] == answermap[19])
                {
                    linedictionary["10_19"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["10_19"].SetBtnShow(-1);
                }
                if (answermap[18] == answermap[19])
                {
                    linedictionary["18_19"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["18_19"].SetBtnShow(-1);
                }
                if (answermap[20] == answermap[19])
                {
                    linedictionary["19_20"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["19_20"].SetBtnShow(-1);
                }
                if (answermap[22] == answermap[19])
                {
                    linedictionary["19_22"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["19_22"].SetBtnShow(-1);
                }
                break;
            case 20:
                if (answermap[11] == answermap[20])
                {
                    linedictionary["11_20"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["11_20"].SetBtnShow(-1);
                }
                if (answermap[19] == answermap[20])
                {
                    linedictionary["19_20"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["19_20"].SetBtnShow(-1);
                }
                if (answermap[23] == answermap[20])
                {
                    linedictionary["20_23"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["20_23"].SetBtnShow(-1);
                }
                break;
            case 21:
                if (answermap[12] == answermap[21])
                {
                    linedictionary["12_21"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["12_21"].SetBtnShow(-1);
                }
                if (answermap[18] == answermap[21])
                {
                    linedictionary["18_21"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["18_21"].SetBtnShow(-1);
                }
                if (answermap[22] == answermap[21])
                {
                    linedictionary["21_22"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["21_22"].SetBtnShow(-1);
                }
                if (answermap[24] == answermap[21])
                {
                    linedictionary["21_24"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["21_24"].SetBtnShow(-1);
                }
                break;
            case 22:
                if (answermap[13] == answermap[22])
                {
                    linedictionary["13_22"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["13_22"].SetBtnShow(-1);
                }
                if (answermap[19] == answermap[22])
                {
                    linedictionary["19_22"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["19_22"].SetBtnShow(-1);
                }
                if (answermap[21] == answermap[22])
                {
                    linedictionary["21_22"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["21_22"].SetBtnShow(-1);
                }
                if (answermap[23] == answermap[22])
                {
                    linedictionary["22_23"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["22_23"].SetBtnShow(-1);
                }
                if (answermap[25] == answermap[22])
                {
                    linedictionary["22_25"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["22_25"].SetBtnShow(-1);
                }
                break;
            case 23:
                if (answermap[14] == answermap[23])
                {
                    linedictionary["14_23"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["14_23"].SetBtnShow(-1);
                }
                if (answermap[20] == answermap[23])
                {
                    linedictionary["20_23"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["20_23"].SetBtnShow(-1);
                }
                if (answermap[22] == answermap[23])
                {
                    linedictionary["22_23"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["22_23"].SetBtnShow(-1);
                }
                if (answermap[26] == answermap[23])
                {
                    linedictionary["23_26"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["23_26"].SetBtnShow(-1);
                }
                break;
            case 24:
                if (answermap[15] == answermap[24])
                {
                    linedictionary["15_24"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["15_24"].SetBtnShow(-1);
                }
                if (answermap[21] == answermap[24])
                {
                    linedictionary["21_24"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["21_24"].SetBtnShow(-1);
                }
                if (answermap[25] == answermap[24])
                {
                    linedictionary["24_25"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["24_25"].SetBtnShow(-1);
                }
                break;
            case 25:
                if (answermap[16] == answermap[25])
                {
                    linedictionary["16_25"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["16_25"].SetBtnShow(-1);
                }
                if (answermap[22] == answermap[25])
                {
                    linedictionary["22_25"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["22_25"].SetBtnShow(-1);
                }
                if (answermap[24] == answermap[25])
                {
                    linedictionary["24_25"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["24_25"].SetBtnShow(-1);
                }
                if (answermap[26] == answermap[25])
                {
                    linedictionary["25_26"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["25_26"].SetBtnShow(-1);
                }
                break;
            // Cell 26 is the last corner. An index outside 0 to 26 matches no case and changes no
            // line.
            case 26:
                if (answermap[17] == answermap[26])
                {
                    linedictionary["17_26"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["17_26"].SetBtnShow(-1);
                }
                if (answermap[23] == answermap[26])
                {
                    linedictionary["23_26"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["23_26"].SetBtnShow(-1);
                }
                if (answermap[25] == answermap[26])
                {
                    linedictionary["25_26"].SetBtnShow(curindex);
                }
                else
                {
                    linedictionary["25_26"].SetBtnShow(-1);
                }
                break;
        }
    }
}
