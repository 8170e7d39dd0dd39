/*
 * Checks a 27-cell arrangement of single-letter codes against a stored list of solutions; the
 * rotation helpers show the cells indexed as layer*9 + row*3 + col over three 3x3 layers. Start
 * makes 27 empty slots and runs ReadAnswerData, which parses JSON from SomaData into lookups that
 * share one solution index and sets ready a frame later. SetSoluteCode fills slots and enables the
 * check button once none is empty. CheckSomaAnswer turns a copy of the slots so the four "G" cells
 * sit in a fixed place, joins the codes into one string and looks it up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using LitJson;

/// <summary>
/// The single instance is published in Awake so other scripts can reach it through GetInstance
/// before any Start runs; a later instance that wakes replaces it.
/// </summary>
public class SomaGameManager : MonoBehaviour
{
    /// <summary>
    /// Solution strings in JSON order; position i here equals the value answerdata gives for that
    /// string and the key used in answerrelation.
    /// </summary>
    [HideInInspector]
    public List<string> answerlist = new List<string>();
    /// <summary>
    /// Dictionary.Add throws if the JSON holds the same "data" string twice, which stops loading
    /// before ready is set.
    /// </summary>
    public Dictionary<string, int> answerdata = new Dictionary<string, int>();
    /// <summary>
    /// Relation entries of each solution, keyed by the same position as answerdata.
    /// </summary>
    public Dictionary<int, List<RelationShip>> answerrelation = new Dictionary<int, List<RelationShip>>();


    /****************************Previous*************************************************/
    [HideInInspector]
    public string curansname;
    /// <summary>
    /// CheckSomaAnswer resets this to -1 on every call, so -1 means the last check found no match.
    /// </summary>
    [HideInInspector]
    public int curansindex;
    [HideInInspector]
    public string curansdata;
    [HideInInspector]
    public List<RelationShip> currelation;
    /// <summary>
    /// Set only after ReadAnswerData has filled all three lookups; it stays false if parsing
    /// throws.
    /// </summary>
    [HideInInspector]
    public bool ready;
  
    public Button checkBtn;
    public Button clearBtn;
    /// <summary>
    /// One code per cell, with 27 slots created in Start; an empty string marks a cell not yet
    /// entered.
    /// </summary>
    List<string> answercodelist = new List<string>();
    private static SomaGameManager _instance;
    public static SomaGameManager GetInstance()
    {
        return _instance;
    }
    void Awake()
    {
        _instance = this;
    }
    /// <summary>
    /// Throws KeyNotFoundException for a code that is not a loaded solution index, including any
    /// call before ReadAnswerData has run.
    /// </summary>
    public List<RelationShip> standardrelation(int code) {
        return answerrelation[code];
    }
	/// <summary>
	/// The slots are created here, so SetSoluteCode and ClearButtonClick must not run before Start.
	/// </summary>
	void Start () {
        StartCoroutine(ReadAnswerData());
        for (int i =0; i< 27;i++) {
            answercodelist.Add(string.Empty);
        }
	}
    /// <summary>
    /// All parsing runs synchronously before the single yield, so ready turns true on the following
    /// frame.
    /// </summary>
    IEnumerator ReadAnswerData() {
        string storedata = SomaData.GetSomaData();
        answerlist.Clear();
        answerdata.Clear();
        answerrelation.Clear();
        {
            // Expects a JSON array whose items hold a "data" string and a "relation" array of
            // objects with "relatecode" and "relation" fields.
            JsonData somadta = JsonMapper.ToObject(storedata);
            for (int i = 0; i < somadta.Count; i++)
            {
                answerdata.Add(somadta[i]["data"].ToString(), i);
                answerlist.Add(somadta[i]["data"].ToString());
                List<RelationShip> rs = new List<RelationShip>();
                for (int j = 0; j < somadta[i]["relation"].Count; j++)
                {
                    RelationShip r = new RelationShip(somadta[i]["relation"][j]["relatecode"].ToString(), somadta[i]["relation"][j]["relation"].ToString());
                    rs.Add(r);
                }
                answerrelation.Add(i, rs);
            }
        }
        yield return null;
        ready = true;
    }
    /****************************previous****************************************/
    //输入编号
    public void SetSoluteCode(int  posindex, string code)
    {
        // The digit codes "0" to "6" map to fixed letters, for example "2" becomes "G"; any other
        // input is stored uppercased as given. posindex must be 0 to 26.
        code = code.ToUpper();
        switch (code) {
            case "0":code = "W"; break;
            case "1":code = "Y" ; break;
            case "2":code = "G" ; break;
            case "3":code = "O" ; break;
            case "4":code = "L" ; break;
            case "5":code = "R" ; break;
            case "6":code = "B" ; break;
        }
        answercodelist[posindex] = code;
        // The check button is enabled only while every one of the 27 slots is non-empty.
        bool checkavb = true;
        for (int i = 0; i < answercodelist.Count; i++) {
            if (string.IsNullOrEmpty(answercodelist[i])) {
                checkavb = false;
            }
        }
        checkBtn.interactable = checkavb;
    }
    /// <summary>
    /// 核对按钮
    /// </summary>
    public void CheckButtonClick()
    {
        bool ret = CheckAnswer();
        // Only logs the result; a match also sets curansdata, curansindex and currelation as side
        // effects.
        print("This is answer ? => " + ret);
    }
    //清空按钮
    public void ClearButtonClick() {
        // The visible inputs and the stored slots are both reset so they stay in step.
        InputAnswerCode[] irccodes = FindObjectsOfType<InputAnswerCode>();
        for (int i = 0; i < irccodes.Length; i++) {
            irccodes[i].Clear();
        }
        for (int j = 0; j < 27; j++) {
            answercodelist[j] = string.Empty;
        }
    }
    public bool CheckAnswer() {
        return CheckSomaAnswer(answercodelist);
    }
    /// <summary>
    /// 判断排列组合是否Soma正确
    /// </summary>
    /// <param name="maplist"></param>
    /// <returns></returns>
    public bool CheckSomaAnswer(List<string> maplist)
    {
        // Reset first so a rejected layout leaves -1.
        curansindex = -1;
        List<string> strlist = new List<string>();
        // Works on a copy so the rotations below never change the entered slots.
        strlist.AddRange(maplist);//复制一个数组，用以分析
        // Index 13 is the centre cell of the middle layer; a "G" there rejects the layout at once.
        if (strlist[13] == "G")
        {
            return false;
        }
        // Even cells add 1 and odd cells add 10, so four "G" cells on three even cells and one
        // odd cell give 13.
        int parity = 0;
        int ecount = 0;
        int emflip = 0;
        // Counts "G" cells, builds the parity sum and adds a distinct code for a "G" on each of
        // the six face-centre cells 4, 10, 12, 14, 16 and 22.
        for (int i = 0; i < strlist.Count; i++)
        {
            if (strlist[i] == "G")
            {
                ecount++;
                if (i % 2 == 0)
                {
                    parity += 1;
                }
                else
                {
                    parity += 10;
                }
                if (i == 4)//上右
                {
                    emflip += 10;
                }
                else
                {
                    if (i == 10)//下左
                    {
                        emflip += 20;
                    }
                    else
                    {
                        if (i == 12) //下上
                        {
                            emflip += 30;
                        }
                        else
                        {
                            if (i == 14)//下右
                            {
                                emflip += 40;
                            }
                            else
                            {
                                if (i == 16)//下下
                                {
                                    emflip += 50;
                                }
                                else
                                {
                                    if (i == 22)//后下mi
                                    {
                                        emflip += 60;
                                    }
                                }
                            }
                        }
                    }
                }

            }
        }
        // This rejects the layout when the count is not 4 or the parity sum is not 13.
        if (ecount != 4 || parity != 13)
        {
            print("图形错误");
            return false;
        }
        // A single "G" face-centre decides the turn that moves it onto index 22, e.g. a "G" at 10
        // sums to 20 and RotateToFront copies cell 10 into 22; 60 means it is already there. Any
        // sum that matches no case rejects the layout.
        switch (emflip)
        {
            case 10: strlist = this.RotateTopToBottom<string>(strlist); print("旋转顶部到底部"); break;
            case 20: strlist = this.RotateToFront<string>(strlist); print("旋转向前"); break;
            case 30: strlist = this.RotateToLeft<string>(strlist); print("旋转向左"); break;
            case 40: strlist = this.RotateToRight<string>(strlist); print("旋转向右"); break;
            case 50: strlist = this.RotateToBack<string>(strlist); print("旋转向后"); break;
            case 60: break;
            default: return false;
        }
        // The second pass scores "G" cells on the four corners 18, 20, 24 and 26 of the last
        // layer, after the first turn.
        emflip = 0;
        for (int i = 0; i < strlist.Count; i++)
        {
            if (strlist[i] == "G")
            {

                if (i == 18)
                {
                    emflip += 10;
                }
                else
                {
                    if (i == 20)
                    {
                        emflip += 20;
                    }
                    else
                    {
                        if (i == 24)
                        {
                            emflip += 30;
                        }
                        else
                        {
                            if (i == 26)
                            {
                                emflip += 40;
                            }
                        }
                    }
                }

            }
        }
        // Each turn here keeps index 22 in place and moves the corner pair onto 24 and 26: e.g.
        // "G" at 20 and 26 gives 20+40=60, and RotateHorizontal90 copies 26 into 24 and 20 into
        // 26; 70 means 24 and 26 already. Other sums reject.
        switch (emflip)
        {
            case 30: strlist = this.RotateHorizontal180<string>(strlist); print("旋转180度"); break;
            case 40: strlist = this.RotateHorizontal270<string>(strlist); print("旋转270度"); break;
            case 60: strlist = this.RotateHorizontal90<string>(strlist); print("旋转90度"); break;
            case 70: break;
            default: return false;
        }
        // The normalized cells are joined in index order into the key used by answerdata, so a
        // stored solution matches only if written in this same orientation.
        string sdata = string.Empty;
        for (int i = 0; i < strlist.Count; i++) {
            sdata += strlist[i];
        }
        // On a match the three cur fields are set together; on a miss curansdata and currelation
        // keep their earlier values.
        if (answerdata.ContainsKey(sdata))
        {
            curansdata = sdata;
            curansindex = answerdata[curansdata];
            currelation = answerrelation[curansindex];
            return true;
        }
        return false;
    }
    void FindRelationShip()
    {
        
    }
    /// <summary>
    /// Each Rotate helper returns a new 27-item list with temp[k] taken from one source cell; the
    /// list is first filled with A[0] only so the indexer can write all 27 slots, and A must hold
    /// at least 27 items. This one swaps layers 0 and 2 and reverses column order, so cell 4 lands
    /// on 22 while 13 stays.
    /// </summary>
    List<T> RotateTopToBottom<T>(List<T> A)
    {
        List<T> temp = new List<T>(27);
        for (int i = 0; i < 27; i++)
        {
            temp.Add(A[0]);
        }
        temp[0] = A[20];
        temp[1] = A[19];
        temp[2] = A[18];
        temp[3] = A[23];
        temp[4] = A[22];
        temp[5] = A[21];
        temp[6] = A[26];
        temp[7] = A[25];
        temp[8] = A[24];

        temp[9] = A[11];
        temp[10] = A[10];
        temp[11] = A[9];
        temp[12] = A[14];
        temp[13] = A[13];
        temp[14] = A[12];
        temp[15] = A[17];
        temp[16] = A[16];
        temp[17] = A[15];

        temp[18] = A[2];
        temp[19] = A[1];
        temp[20] = A[0];
        temp[21] = A[5];
        temp[22] = A[4];
        temp[23] = A[3];
        temp[24] = A[8];
        temp[25] = A[7];
        temp[26] = A[6];
        return temp;
    }

    /// <summary>
    /// Moves cell 12 onto 22 and 22 onto 14; cells 10, 13 and 16 stay fixed.
    /// </summary>
    List<T> RotateToLeft<T>(List<T> A)
    {
        List<T> temp = new List<T>(27);
        for (int i = 0; i < 27; i++)
        {
            temp.Add(A[0]);
        }

        temp[0] = A[2];
        temp[1] = A[11];
        temp[2] = A[20];
        temp[3] = A[5];
        temp[4] = A[14];
        temp[5] = A[23];
        temp[6] = A[8];
        temp[7] = A[17];
        temp[8] = A[26];

        temp[9] = A[1];
        temp[10] = A[10];
        temp[11] = A[19];
        temp[12] = A[4];
        temp[13] = A[13];
        temp[14] = A[22];
        temp[15] = A[7];
        temp[16] = A[16];
        temp[17] = A[25];

        temp[18] = A[0];
        temp[19] = A[9];
        temp[20] = A[18];
        temp[21] = A[3];
        temp[22] = A[12];
        temp[23] = A[21];
        temp[24] = A[6];
        temp[25] = A[15];
        temp[26] = A[24];

        return temp;
    }

    /// <summary>
    /// Moves cell 14 onto 22 and 22 onto 12; cells 10, 13 and 16 stay fixed.
    /// </summary>
    List<T> RotateToRight<T>(List<T> A)
    {
        List<T> temp = new List<T>(27);
        for (int i = 0; i < 27; i++)
        {
            temp.Add(A[0]);
        }
        temp[0] = A[18];
        temp[1] = A[9];
        temp[2] = A[0];
        temp[3] = A[21];
        temp[4] = A[12];
        temp[5] = A[3];
        temp[6] = A[24];
        temp[7] = A[15];
        temp[8] = A[6];

        temp[9] = A[19];
        temp[10] = A[10];
        temp[11] = A[1];
        temp[12] = A[22];
        temp[13] = A[13];
        temp[14] = A[4];
        temp[15] = A[25];
        temp[16] = A[16];
        temp[17] = A[7];

        temp[18] = A[20];
        temp[19] = A[11];
        temp[20] = A[2];
        temp[21] = A[23];
        temp[22] = A[14];
        temp[23] = A[5];
        temp[24] = A[26];
        temp[25] = A[17];
        temp[26] = A[8];
        return temp;
    }

    /// <summary>
    /// Moves cell 10 onto 22 and 22 onto 16; cells 12, 13 and 14 stay fixed.
    /// </summary>
    List<T> RotateToFront<T>(List<T> A)
    {
        List<T> temp = new List<T>(27);
        for (int i = 0; i < 27; i++)
        {
            temp.Add(A[0]);
        }
        temp[0] = A[6];
        temp[1] = A[7];
        temp[2] = A[8];
        temp[3] = A[15];
        temp[4] = A[16];
        temp[5] = A[17];
        temp[6] = A[24];
        temp[7] = A[25];
        temp[8] = A[26];

        temp[9] = A[3];
        temp[10] = A[4];
        temp[11] = A[5];
        temp[12] = A[12];
        temp[13] = A[13];
        temp[14] = A[14];
        temp[15] = A[21];
        temp[16] = A[22];
        temp[17] = A[23];

        temp[18] = A[0];
        temp[19] = A[1];
        temp[20] = A[2];
        temp[21] = A[9];
        temp[22] = A[10];
        temp[23] = A[11];
        temp[24] = A[18];
        temp[25] = A[19];
        temp[26] = A[20];
        return temp;
    }

    /// <summary>
    /// Moves cell 16 onto 22 and 22 onto 10; cells 12, 13 and 14 stay fixed.
    /// </summary>
    List<T> RotateToBack<T>(List<T> A)
    {
        List<T> temp = new List<T>(27);
        for (int i = 0; i < 27; i++)
        {
            temp.Add(A[0]);
        }

        temp[0] = A[18];
        temp[1] = A[19];
        temp[2] = A[20];
        temp[3] = A[9];
        temp[4] = A[10];
        temp[5] = A[11];
        temp[6] = A[0];
        temp[7] = A[1];
        temp[8] = A[2];

        temp[9] = A[21];
        temp[10] = A[22];
        temp[11] = A[23];
        temp[12] = A[12];
        temp[13] = A[13];
        temp[14] = A[14];
        temp[15] = A[3];
        temp[16] = A[4];
        temp[17] = A[5];

        temp[18] = A[24];
        temp[19] = A[25];
        temp[20] = A[26];
        temp[21] = A[15];
        temp[22] = A[16];
        temp[23] = A[17];
        temp[24] = A[6];
        temp[25] = A[7];
        temp[26] = A[8];

        return temp;
    }

    /// <summary>
    /// Gives every layer the same quarter turn and keeps each layer centre (4, 13, 22); corners
    /// cycle 0 to 2 to 8 to 6, e.g. A[0] goes to temp[2].
    /// </summary>
    List<T> RotateHorizontal90<T>(List<T> A)
    {
        List<T> temp = new List<T>(27);
        for (int i = 0; i < 27; i++)
        {
            temp.Add(A[0]);
        }

        temp[0] = A[6];
        temp[1] = A[3];
        temp[2] = A[0];
        temp[3] = A[7];
        temp[4] = A[4];
        temp[5] = A[1];
        temp[6] = A[8];
        temp[7] = A[5];
        temp[8] = A[2];

        temp[9] = A[15];
        temp[10] = A[12];
        temp[11] = A[9];
        temp[12] = A[16];
        temp[13] = A[13];
        temp[14] = A[10];
        temp[15] = A[17];
        temp[16] = A[14];
        temp[17] = A[11];

        temp[18] = A[24];
        temp[19] = A[21];
        temp[20] = A[18];
        temp[21] = A[25];
        temp[22] = A[22];
        temp[23] = A[19];
        temp[24] = A[26];
        temp[25] = A[23];
        temp[26] = A[20];

        return temp;
    }

    /// <summary>
    /// Reverses the nine cells within each layer, so 18 and 26 swap and 20 and 24 swap while
    /// centres stay.
    /// </summary>
    List<T> RotateHorizontal180<T>(List<T> A)
    {
        List<T> temp = new List<T>(27);
        for (int i = 0; i < 27; i++)
        {
            temp.Add(A[0]);
        }

        temp[0] = A[8];
        temp[1] = A[7];
        temp[2] = A[6];
        temp[3] = A[5];
        temp[4] = A[4];
        temp[5] = A[3];
        temp[6] = A[2];
        temp[7] = A[1];
        temp[8] = A[0];

        temp[9] = A[17];
        temp[10] = A[16];
        temp[11] = A[15];
        temp[12] = A[14];
        temp[13] = A[13];
        temp[14] = A[12];
        temp[15] = A[11];
        temp[16] = A[10];
        temp[17] = A[9];

        temp[18] = A[26];
        temp[19] = A[25];
        temp[20] = A[24];
        temp[21] = A[23];
        temp[22] = A[22];
        temp[23] = A[21];
        temp[24] = A[20];
        temp[25] = A[19];
        temp[26] = A[18];

        return temp;
    }

    /// <summary>
    /// Turns each layer the other way from RotateHorizontal90: corners cycle 0 to 6 to 8 to 2, e.g.
    /// A[18] lands on temp[24].
    /// </summary>
    List<T> RotateHorizontal270<T>(List<T> A)
    {
        List<T> temp = new List<T>(27);
        for (int i = 0; i < 27; i++)
        {
            temp.Add(A[0]);
        }

        temp[0] = A[2];
        temp[1] = A[5];
        temp[2] = A[8];
        temp[3] = A[1];
        temp[4] = A[4];
        temp[5] = A[7];
        temp[6] = A[0];
        temp[7] = A[3];
        temp[8] = A[6];

        temp[9] = A[11];
        temp[10] = A[14];
        temp[11] = A[17];
        temp[12] = A[10];
        temp[13] = A[13];
        temp[14] = A[16];
        temp[15] = A[9];
        temp[16] = A[12];
        temp[17] = A[15];

        temp[18] = A[20];
        temp[19] = A[23];
        temp[20] = A[26];
        temp[21] = A[19];
        temp[22] = A[22];
        temp[23] = A[25];
        temp[24] = A[18];
        temp[25] = A[21];
        temp[26] = A[24];

        return temp;
    }

    /// <summary>
    /// Swaps columns 0 and 2 in every row of every layer, e.g. A[18] and A[20] trade places; column
    /// 1 stays.
    /// </summary>
    List<T> Mirror<T>(List<T> A)
    {
        List<T> temp = new List<T>(27);
        for (int i = 0; i < 27; i++)
        {
            temp.Add(A[0]);
        }

        temp[0] = A[2];
        temp[1] = A[1];
        temp[2] = A[0];
        temp[3] = A[5];
        temp[4] = A[4];
        temp[5] = A[3];
        temp[6] = A[8];
        temp[7] = A[7];
        temp[8] = A[6];

        temp[9] = A[11];
        temp[10] = A[10];
        temp[11] = A[9];
        temp[12] = A[14];
        temp[13] = A[13];
        temp[14] = A[12];
        temp[15] = A[17];
        temp[16] = A[16];
        temp[17] = A[15];

        temp[18] = A[20];
        temp[19] = A[19];
        temp[20] = A[18];
        temp[21] = A[23];
        temp[22] = A[22];
        temp[23] = A[21];
        temp[24] = A[26];
        temp[25] = A[25];
        temp[26] = A[24];

        return temp;
    }


    /// <summary>
    /// Same column swap on a string; it reads single characters, so each cell must be one character
    /// and A at least 27 long.
    /// </summary>
    string Mirror(string A)
    {
        string temp = string.Empty;
        temp += A[2];
        temp += A[1];
        temp += A[0];
        temp += A[5];
        temp += A[4];
        temp += A[3];
        temp += A[8];
        temp += A[7];
        temp += A[6];
        temp += A[11];
        temp += A[10];
        temp += A[9];
        temp += A[14];
        temp += A[13];
        temp += A[12];
        temp += A[17];
        temp += A[16];
        temp += A[15];
        temp += A[20];
        temp += A[19];
        temp += A[18];
        temp += A[23];
        temp += A[22];
        temp += A[21];
        temp += A[26];
        temp += A[25];
        temp += A[24];
        return temp;
    }
    /// <summary>
    /// Swaps every A with B through the "&amp;" and "^" placeholders, e.g. "WGY" with "W" and "Y"
    /// gives "&amp;GY", "&amp;G^", "&amp;GW", then "YGW"; code must not already contain either
    /// placeholder.
    /// </summary>
    string ReplaceCode(string code, string A, string B)
    {
        string temp = code;
        temp = temp.Replace(A, "&");
        temp = temp.Replace(B, "^");
        temp = temp.Replace("^", A);
        temp = temp.Replace("&", B);
        return temp;
    }
}
