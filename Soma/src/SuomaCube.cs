/*
 * Checks a player's 27-cell colour layout against a list of stored solution codes, and builds or
 * loads the solution and relation text behind that list. Start loads the solutions into parallel
 * lists, taking them from PlayerPrefs or, if nothing is saved there, from SomaData as JSON.
 * SetSoluteCode fills one cell at a time and enables checkBtn once all 27 cells are set.
 * CheckAnswer turns the layout into a fixed orientation, keyed on where the "G" cells sit, using
 * hard-coded index permutations. It then looks the result up as typed, mirrored, and with R and L
 * swapped. The other readers parse semicolon-separated text, keep it in PlayerPrefs and write
 * files under Application.dataPath.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using LitJson;
using UnityEngine.UI;

public class SuomaCube : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so GetInstance returns null until this component has awoken.
	/// </summary>
	private static SuomaCube _instance;

	public string dataformat;

	/// <summary>
	/// Set only by FindAnswer, from the matching solution's index and its entry in answernick.
	/// </summary>
	private string curasname;
	private int curansindex;

	public Dictionary<string,string> AnswerMap = new Dictionary<string,string> ();

	/// <summary>
	/// answernick, answerdata and answerrelation are parallel: index i in each describes the same
	/// solution, so they must be filled and cleared together.
	/// </summary>
	private List<string> answernick=new List<string>();
	private List<string> answerdata=new List<string>();
	/// <summary>
	/// One text entry per solution, in the "_NNN_j:letters," form built by GetRelativeShip.
	/// </summary>
	private List<string> answerrelative = new List<string> ();
	private List<List<RelationShip>> answerrelation=new List<List<RelationShip>>();

	public Button checkBtn;

	/// <summary>
	/// One colour code per cell, read as index = 9*group + 3*row + column; an empty string marks a
	/// cell the player has not set yet.
	/// </summary>
	private List<string> answercodelist=new List<string>();

	public static SuomaCube GetInstance(){
		return _instance;
	}

	void Awake(){
		_instance = this;
	}
	// Use this for initialization
	void Start () {
		// answercodelist gets its 27 empty slots only here, so a call to SetSoluteCode before
		// Start runs throws on the index.
		ReadAnswerData ();
		for (int a = 0; a < 27; a++) {
			answercodelist.Add (string.Empty);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Replaces the parallel lists with the parsed data; answerrelative is left as it was.
	/// </summary>
	void ReadAnswerData(){
		string contents = string.Empty;
		if (PlayerPrefs.HasKey("SOMAData")) {
			contents = PlayerPrefs.GetString("SOMAData");
		} else {
			// On the first launch no answers are stored yet, so the game's own data is read.
			contents = SomaData.GetSomaData ();
		}

		answernick.Clear ();
		answerdata.Clear ();
		answerrelation.Clear ();

		// Expects a JSON array whose items each have "code", "data" and a "relation" array of
		// {relatecode, relation} objects; a missing key throws.
		JsonData myData = JsonMapper.ToObject (contents);


		for (int i = 0; i < myData.Count; i++) {
			answernick.Add (myData [i] ["code"].ToString ());
			answerdata.Add (myData [i] ["data"].ToString ());
			List<RelationShip> rlist = new List<RelationShip> ();
			for (int j = 0; j < myData [i] ["relation"].Count; j++) {
				RelationShip rs = new RelationShip (myData [i] ["relation"] [j] ["relatecode"].ToString (), myData [i] ["relation"] [j] ["relation"].ToString ());
				rlist.Add (rs);
			}
			answerrelation.Add (rlist);
		}
	}

	/// <summary>
	/// Loads solution codes from PlayerPrefs, or on first use from the text file, which it then
	/// caches in PlayerPrefs so later calls skip the file.
	/// </summary>
	void ReadAnswerStore(){
		string contents = string.Empty;
		if (PlayerPrefs.HasKey("SOMASolution")) {
			contents = PlayerPrefs.GetString("SOMASolution");
		}else{
			string filepath = Application.dataPath + "/somasolution_480.txt";
			contents = File.ReadAllText (filepath);
			PlayerPrefs.SetString ("SOMASolution", contents);
		}

		answernick.Clear ();
		answerdata.Clear ();

		// RemoveEmptyEntries drops the empty piece after a trailing ';', so "A;B;" yields two
		// codes.
		string[] adatalist = contents.Split (new char[]{ ';' }, System.StringSplitOptions.RemoveEmptyEntries);

		for (int i = 0; i < adatalist.Length; i++) {
			answerdata.Add (adatalist[i]);
		}
		   
	}

	/// <summary>
	/// Same caching pattern as ReadAnswerStore, for the relation text that GetRelativeShip writes.
	/// </summary>
	void ReadAnswerRelationship(){
		string contents = string.Empty;
		if (PlayerPrefs.HasKey ("SOMARelative")) {
			contents = PlayerPrefs.GetString ("SOMARelative");
		} else {
			string filepath = Application.dataPath + "/somarelative_480.txt";
			contents = File.ReadAllText (filepath);
			PlayerPrefs.SetString ("SOMARelative", contents);
		}

		answerrelative.Clear ();

		string[] reladatalist = contents.Split (new char[]{ ';' }, System.StringSplitOptions.RemoveEmptyEntries);

		for (int i = 0; i < reladatalist.Length; i++) {
			// Strips the five-character "_NNN_" prefix, so "_007_3:RL," becomes "3:RL,"; an entry
			// shorter than five characters makes Remove throw.
			reladatalist[i]=reladatalist[i].Remove(0,5);
			answerrelative.Add (reladatalist [i]);
		}
	}

	/// <summary>
	/// Relies on answerdata and answernick being parallel, so the index found in one gives the name
	/// in the other.
	/// </summary>
	void FindAnswer(string adata){
		if (answerdata.Contains (adata)) {
			Debug.Log ("This is a correct answer.");
			curansindex = answerdata.IndexOf (adata);
			curasname = answernick [curansindex];
		} else {
			Debug.Log ("This is not a correct answer.");
		}
	}

	void SelectAnswer(string anick){

	}

	/// <summary>
	/// Compares every pair of solutions cell by cell. It links two solutions when the cells that
	/// differ hold at most three distinct letters in the first solution. Results go to PlayerPrefs
	/// and to a file.
	/// </summary>
	void GetRelativeShip(){
		answerrelative.Clear ();
		for (int i = 0; i < answerdata.Count; i++) {
			// D3 pads the index to three digits, giving a fixed five-character prefix such as
			// "_042_", which ReadAnswerRelationship removes.
			answerrelative.Add ("_" + i.ToString ("D3") + "_");
		}

		Debug.Log (answerdata.Count);

		for (int i = 0; i < answerdata.Count-1; i++) {
			for (int j = i + 1; j < answerdata.Count; j++) {
				bool noend = true;
				string diffstr = string.Empty;
				// Each code must have at least 27 characters, or the indexing throws.
				for (int k = 0; k < 27; k++) {
					if (answerdata [i] [k] != answerdata [j] [k]) {
						// Only distinct letters are collected, and only from solution i, so
						// several differing cells of one letter count once.
						if (diffstr.Contains (answerdata [i] [k].ToString ())) {
												continue;											
						} else {
							diffstr += answerdata [i] [k];
							// A fourth distinct letter ends the scan and marks the pair as
							// unrelated.
							if (diffstr.Length > 3) {
								noend = false;
								break;
							}
						}
					} else {
					}
				}
				if (noend) {
					// The link is stored on both sides: if solutions 0 and 5 differ only in cells
					// holding R and L in solution 0, entry 0 gains "5:RL," and entry 5 gains
					// "0:RL,".
					answerrelative [i] = answerrelative [i] + j + ":" + diffstr + ",";
					answerrelative [j] = answerrelative [j] + i + ":" + diffstr + ",";
				} else {
				}
			}
		}
		string contents = MyUtils.ArrayToString (answerrelative);
		PlayerPrefs.SetString ("SOMARelative",contents);
		File.WriteAllText (Application.dataPath + "/somarelative_480.txt", contents);
	}

	/// <summary>
	/// Rebuilds the solution codes from the streaming-assets text. There, 15 solutions stand side
	/// by side, each drawn as 9 whitespace-separated tokens running down a column.
	/// </summary>
	void ReadOrignalData(){
		string filepath = Application.streamingAssetsPath + "/soma.txt";
		string somadata = File.ReadAllText (filepath);

		string replacestr = somadata;
		answernick.Clear ();
		answerdata.Clear ();

		replacestr = replacestr.Replace ("\n", " ");
		replacestr = replacestr.Replace ("\r", " ");
		// This is a single pass, so longer runs of spaces may remain; RemoveEmptyEntries in the
		// split drops the empty tokens they leave.
		replacestr = replacestr.Replace ("  ", " ");

		string[] basedata = replacestr.Split (new char[]{ ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
		Debug.Log (basedata.Count ());

		for (int i = 0; i < basedata.Length / 9; i++) {
			answerdata.Add (string.Empty);
			// Each 135-token block holds 15 solutions, and row j of a solution sits 15 tokens
			// after row j-1. For i = 17: block 1, column 2, so the tokens used are 137, 152, …,
			// 257.
			int index = i / 15 * 135 + i % 15;
			for (int j = 0; j < 9; j++) {
				answerdata [i] += basedata [index + 15 * j];
			}
		}

		string contents = MyUtils.ArrayToString (answerdata);
		PlayerPrefs.SetString ("SOMASolution",contents);
		File.WriteAllText (Application.dataPath + "/somasolution.txt", contents);
		Debug.Log (answerdata.Count);
	}

	/// <summary>
	/// posindex must be in 0..26. Codes "0" to "6" are mapped to colour letters, and any other
	/// input is kept as its upper-case form.
	/// </summary>
	public void SetSoluteCode(int posindex,string code){
		code = code.ToUpper ();
		switch(code){
		case "0":
			code = "W";
			break;
		case "1":
			code = "R";
			break;
		case "2":
			code = "B";
			break;
		case "3":
			code = "L";
			break;
		case "4":
			code = "O";
			break;
		case "5":
			code = "Y";
			break;
		case "6":
			code = "G";
			break;
		}

		answercodelist [posindex] = code;
		// The check button is enabled only while none of the 27 cells is empty.
		bool status = true;
		for (int i = 0; i < answercodelist.Count; i++) {
			if (string.IsNullOrEmpty (answercodelist [i])) {
				status = false;
			}
		}
		checkBtn.interactable = status;
	}
	

	public void CheckButtonClick(){
		bool res = CheckAnswer ();
		Debug.Log ("This is answer ? => "+res);
	}

	/// <summary>
	/// Works on a copy, so answercodelist is left unchanged. Two rotation steps bring the G cells
	/// to 22, 24 and 26 plus one odd cell. The result is then matched directly, mirrored,
	/// R/L-swapped, and mirrored with R/L swapped.
	/// </summary>
	public bool CheckAnswer(){
		List<string> answerlist = new List<string> ();

		answerlist.AddRange(answercodelist);

		Debug.Log (answerlist.Count);

		// Cell 13 is left in place by every rotation and by the mirror, so a G there can never
		// reach the fixed orientation.
		if (answerlist[13] == "G")
			return false;

		// A G at an even index adds 1 and one at an odd index adds 10. With four G cells, 13 means
		// three even and one odd: G at 22, 24, 26 and 25 gives 1+1+1+10.
		int parity = 0;
		int number = 0;
		int rotpos = 0;
		for (int i = 0; i < answerlist.Count; i++) {
			if (answerlist [i] == "G") {
				number=number+1;
				if (i % 2 == 0) {
					parity++;
				} else {
					parity += 10;
				}

				// The six even cells 4, 10, 12, 14, 16 and 22 are tagged 10 to 60; each case below
				// matches the tag of one of these cells.
				if (i == 4) {
					rotpos += 10;
				} else if (i == 10) {
					rotpos += 20;
				} else if (i == 12) {
					rotpos += 30;
				} else if (i == 14) {
					rotpos += 40;
				} else if (i == 16) {
					rotpos += 50;
				} else if (i == 22) {
					rotpos += 60;
				} 
			}
		}

		if (number != 4 || parity != 13) {
			Debug.Log ("图形错误");
			return false;
		}
		//rot
		switch (rotpos) {
		// Each case applies the permutation that moves its tagged cell to index 22. For example,
		// RotateTopToBottom takes cell 4 to 22, and 60 means the G is already there.
		case 10:
			answerlist = RotateTopToBottom<string> (answerlist);
			Debug.Log ("旋转顶部到底部");
			break;
		case 20:
			answerlist = RotateToFront<string> (answerlist);
			Debug.Log ("旋转向前");
			break;
		case 30:
			answerlist = RotateToLeft<string> (answerlist);
			Debug.Log ("旋转向左");
			break;
		case 40:
			answerlist = RotateToRight<string> (answerlist);
			Debug.Log ("旋转向右");
			break;
		case 50:
			answerlist = RotateToBack<string> (answerlist);
			Debug.Log ("旋转向后");
			break;
		case 60:
			break;
		default:
			return false;
		}
		Debug.Log (answerlist.Count);

		// After the first step the cells 18, 20, 24 and 26 are tagged 10, 20, 30 and 40, and the
		// sum shows which pair of them holds G.
		rotpos = 0;
		for (int i = 0; i < answerlist.Count; i++) {
			if (answerlist [i] == "G") {
				if (i == 18) {
					rotpos += 10;
				} else if (i == 20) {
					rotpos += 20;
				} else if (i == 24) {
					rotpos += 30;
				} else if (i == 26) {
					rotpos += 40;
				} 
			}
		}
		// 70 means G at 24 and 26, which needs no turn. Otherwise a turn within each nine-cell
		// group carries the pair there: 18 and 20 via 180 (sum 30), 18 and 24 via 270 (sum 40), 20
		// and 26 via 90 (sum 60).
		switch (rotpos) {
		case 30:
			answerlist = RotateHorizontal180 (answerlist);
			Debug.Log ("旋转180度");
			break;
		case 40:
			answerlist = RotateHorizontal270 (answerlist);
			Debug.Log ("旋转270度");
			break;
		case 60:
			answerlist = RotateHorizontal90 (answerlist);
			Debug.Log ("旋转90度");
			break;
		case 70:
			break;
		default:
			return false;
		}
		Debug.Log (answerlist.Count);

		// Concatenates the 27 codes in index order, matching how stored solution codes are
		// compared.
		string code = string.Empty;
		for (int i = 0; i < answerlist.Count; i++) {
			code += answerlist [i];
		}
		Debug.Log ("code : " + code);
		if (answerdata.Contains (code)) {
			Debug.Log ("has answer");
			return true;
		}

		// Mirroring swaps 24 with 26 and keeps 22 in place, so the mirrored layout is still in the
		// fixed orientation and can be looked up the same way.
		string mcode = string.Empty;
		List<string> mirrorlist=Mirror(answerlist);
		for (int i = 0; i < mirrorlist.Count; i++) {
			mcode += mirrorlist [i];
		}
		Debug.Log ("mcode : " + mcode);
		if (answerdata.Contains (mcode)) {
			Debug.Log ("has mirror answer");
			return true;
		}

		// R and L are treated as interchangeable, so each layout is also checked with those two
		// letters swapped.
		string replacecode=ReplaceCode(code,"R","L");
		if (answerdata.Contains (replacecode)) {
			Debug.Log ("has replace answer");
			return true;
		}

		string replacemcode=ReplaceCode(mcode,"R","L");
		if (answerdata.Contains (replacemcode)) {
			Debug.Log ("has replace mirror answer");
			return true;
		}

		return false;
	}

	/// <summary>
	/// The list is pre-filled because List indexers can only overwrite existing slots; every slot
	/// is then set, and A needs at least 27 items. Cells 4 and 22 trade places here.
	/// </summary>
	private List<T> RotateTopToBottom<T>(List<T> A){
		List<T> mydata = new List<T> (27);
		for (int i = 0; i < 27; i++) {
			mydata.Add (A [0]);
		}
		mydata [0] = A [20];
		mydata [1] = A [19];
		mydata [2] = A [18];
		mydata [3] = A [23];
		mydata [4] = A [22];
		mydata [5] = A [21];
		mydata [6] = A [26];
		mydata [7] = A [25];
		mydata [8] = A [24];
		mydata [9] = A [11];
		mydata [10] = A [10];
		mydata [11] = A [9];
		mydata [12] = A [14];
		mydata [13] = A [13];
		mydata [14] = A [12];
		mydata [15] = A [17];
		mydata [16] = A [16];
		mydata [17] = A [15];
		mydata [18] = A [2];
		mydata [19] = A [1];
		mydata [20] = A [0];
		mydata [21] = A [5];
		mydata [22] = A [4];
		mydata [23] = A [3];
		mydata [24] = A [8];
		mydata [25] = A [7];
		mydata [26] = A [6];
		return mydata;
	}

	/// <summary>
	/// Same pre-fill pattern; this permutation takes cell 12 to 22.
	/// </summary>
	private List<T> RotateToLeft<T>(List<T> A){
		List<T> mydata = new List<T> (27);
		for (int i = 0; i < 27; i++) {
			mydata.Add (A [0]);
		}
		mydata [0] = A [2];
		mydata [1] = A [11];
		mydata [2] = A [20];
		mydata [3] = A [5];
		mydata [4] = A [14];
		mydata [5] = A [23];
		mydata [6] = A [8];
		mydata [7] = A [17];
		mydata [8] = A [26];
		mydata [9] = A [1];
		mydata [10] = A [10];
		mydata [11] = A [19];
		mydata [12] = A [4];
		mydata [13] = A [13];
		mydata [14] = A [22];
		mydata [15] = A [7];
		mydata [16] = A [16];
		mydata [17] = A [25];
		mydata [18] = A [0];
		mydata [19] = A [9];
		mydata [20] = A [18];
		mydata [21] = A [3];
		mydata [22] = A [12];
		mydata [23] = A [21];
		mydata [24] = A [6];
		mydata [25] = A [15];
		mydata [26] = A [24];
		return mydata;
	}

	/// <summary>
	/// Takes cell 14 to 22 and keeps 4, 10, 13, 16 and 22 at their own indices.
	/// </summary>
	private List<T> RotateToRight<T>(List<T> A){
		List<T> mydata = new List<T> (27);
		for (int i = 0; i < 27; i++) {
			mydata.Add (A [0]);
		}
		mydata [0] = A [18];
		mydata [1] = A [9];
		mydata [2] = A [0];
		mydata [3] = A [21];
		mydata [4] = A [12];
		mydata [5] = A [3];
		mydata [6] = A [24];
		mydata [7] = A [15];
		mydata [8] = A [6];
		mydata [9] = A [19];
		mydata [10] = A [10];
		mydata [11] = A [1];
		mydata [12] = A [22];
		mydata [13] = A [13];
		mydata [14] = A [4];
		mydata [15] = A [25];
		mydata [16] = A [16];
		mydata [17] = A [7];
		mydata [18] = A [20];
		mydata [19] = A [11];
		mydata [20] = A [2];
		mydata [21] = A [23];
		mydata [22] = A [14];
		mydata [23] = A [5];
		mydata [24] = A [26];
		mydata [25] = A [17];
		mydata [26] = A [8];
		return mydata;
	}

	/// <summary>
	/// Takes cell 10 to 22; cells 12, 13 and 14 stay in place.
	/// </summary>
	private List<T> RotateToFront<T>(List<T> A){
		List<T> mydata = new List<T> (27);
		for (int i = 0; i < 27; i++) {
			mydata.Add (A [0]);
		}
		mydata [0] = A [6];
		mydata [1] = A [7];
		mydata [2] = A [8];
		mydata [3] = A [15];
		mydata [4] = A [16];
		mydata [5] = A [17];
		mydata [6] = A [24];
		mydata [7] = A [25];
		mydata [8] = A [26];
		mydata [9] = A [3];
		mydata [10] = A [4];
		mydata [11] = A [5];
		mydata [12] = A [12];
		mydata [13] = A [13];
		mydata [14] = A [14];
		mydata [15] = A [21];
		mydata [16] = A [22];
		mydata [17] = A [23];
		mydata [18] = A [0];
		mydata [19] = A [1];
		mydata [20] = A [2];
		mydata [21] = A [9];
		mydata [22] = A [10];
		mydata [23] = A [11];
		mydata [24] = A [18];
		mydata [25] = A [19];
		mydata [26] = A [20];
		return mydata;
	}

	/// <summary>
	/// Takes cell 16 to 22; cells 12, 13 and 14 stay in place.
	/// </summary>
	private List<T> RotateToBack<T>(List<T> A){
		List<T> mydata = new List<T> (27);
		for (int i = 0; i < 27; i++) {
			mydata.Add (A [0]);
		}
		mydata [0] = A [18];
		mydata [1] = A [19];
		mydata [2] = A [20];
		mydata [3] = A [9];
		mydata [4] = A [10];
		mydata [5] = A [11];
		mydata [6] = A [0];
		mydata [7] = A [1];
		mydata [8] = A [2];
		mydata [9] = A [21];
		mydata [10] = A [22];
		mydata [11] = A [23];
		mydata [12] = A [12];
		mydata [13] = A [13];
		mydata [14] = A [14];
		mydata [15] = A [3];
		mydata [16] = A [4];
		mydata [17] = A [5];
		mydata [18] = A [24];
		mydata [19] = A [25];
		mydata [20] = A [26];
		mydata [21] = A [15];
		mydata [22] = A [16];
		mydata [23] = A [17];
		mydata [24] = A [6];
		mydata [25] = A [7];
		mydata [26] = A [8];
		return mydata;
	}

	/// <summary>
	/// Maps each nine-cell group onto itself, so the 18..26 group is left intact. It takes 20 to 26
	/// and 26 to 24.
	/// </summary>
	private List<T> RotateHorizontal90<T>(List<T> A){
		List<T> mydata = new List<T> (27);
		for (int i = 0; i < 27; i++) {
			mydata.Add (A [0]);
		}
		mydata [0] = A [6];
		mydata [1] = A [3];
		mydata [2] = A [0];
		mydata [3] = A [7];
		mydata [4] = A [4];
		mydata [5] = A [1];
		mydata [6] = A [8];
		mydata [7] = A [5];
		mydata [8] = A [2];
		mydata [9] = A [15];
		mydata [10] = A [12];
		mydata [11] = A [9];
		mydata [12] = A [16];
		mydata [13] = A [13];
		mydata [14] = A [10];
		mydata [15] = A [17];
		mydata [16] = A [14];
		mydata [17] = A [11];
		mydata [18] = A [24];
		mydata [19] = A [21];
		mydata [20] = A [18];
		mydata [21] = A [25];
		mydata [22] = A [22];
		mydata [23] = A [19];
		mydata [24] = A [26];
		mydata [25] = A [23];
		mydata [26] = A [20];
		return mydata;
	}

	/// <summary>
	/// Reverses the order within each nine-cell group, so 18 goes to 26 and 20 to 24, while 22
	/// stays.
	/// </summary>
	private List<T> RotateHorizontal180<T>(List<T> A){
		List<T> mydata = new List<T> (27);
		for (int i = 0; i < 27; i++) {
			mydata.Add (A [0]);
		}
		mydata [0] = A [8];
		mydata [1] = A [7];
		mydata [2] = A [6];
		mydata [3] = A [5];
		mydata [4] = A [4];
		mydata [5] = A [3];
		mydata [6] = A [2];
		mydata [7] = A [1];
		mydata [8] = A [0];
		mydata [9] = A [17];
		mydata [10] = A [16];
		mydata [11] = A [15];
		mydata [12] = A [14];
		mydata [13] = A [13];
		mydata [14] = A [12];
		mydata [15] = A [11];
		mydata [16] = A [10];
		mydata [17] = A [9];
		mydata [18] = A [26];
		mydata [19] = A [25];
		mydata [20] = A [24];
		mydata [21] = A [23];
		mydata [22] = A [22];
		mydata [23] = A [21];
		mydata [24] = A [20];
		mydata [25] = A [19];
		mydata [26] = A [18];
		return mydata;
	}

	/// <summary>
	/// Also stays within each nine-cell group; it takes 18 to 24 and 24 to 26.
	/// </summary>
	private List<T> RotateHorizontal270<T>(List<T> A){
		List<T> mydata = new List<T> (27);
		for (int i = 0; i < 27; i++) {
			mydata.Add (A [0]);
		}
		mydata [0] = A [2];
		mydata [1] = A [5];
		mydata [2] = A [8];
		mydata [3] = A [1];
		mydata [4] = A [4];
		mydata [5] = A [7];
		mydata [6] = A [0];
		mydata [7] = A [3];
		mydata [8] = A [6];
		mydata [9] = A [11];
		mydata [10] = A [14];
		mydata [11] = A [17];
		mydata [12] = A [10];
		mydata [13] = A [13];
		mydata [14] = A [16];
		mydata [15] = A [9];
		mydata [16] = A [12];
		mydata [17] = A [15];
		mydata [18] = A [20];
		mydata [19] = A [23];
		mydata [20] = A [26];
		mydata [21] = A [19];
		mydata [22] = A [22];
		mydata [23] = A [25];
		mydata [24] = A [18];
		mydata [25] = A [21];
		mydata [26] = A [24];
		return mydata;
	}

	/// <summary>
	/// Reverses the three columns of every row (column c goes to 2-c), the same layout change as
	/// the string overload below.
	/// </summary>
	private List<T> Mirror<T>(List<T> A){
		List<T> mydata = new List<T> (27);
		for (int i = 0; i < 27; i++) {
			mydata.Add (A [0]);
		}
		mydata [0] = A [2  ];
		mydata [1] = A [1  ];
		mydata [2] = A [0  ];
		mydata [3] = A [5  ];
		mydata [4] = A [4  ];
		mydata [5] = A [3  ];
		mydata [6] = A [8  ];
		mydata [7] = A [7  ];
		mydata [8] = A [6  ];
		mydata [9] = A [11 ];
		mydata [10] =A [10 ];
		mydata [11] =A [9  ];
		mydata [12] =A [14 ];
		mydata [13] =A [13 ];
		mydata [14] =A [12 ];
		mydata [15] =A [17 ];
		mydata [16] =A [16 ];
		mydata [17] =A [15 ];
		mydata [18] =A [20 ];
		mydata [19] =A [19 ];
		mydata [20] =A [18 ];
		mydata [21] =A [23 ];
		mydata [22] =A [22 ];
		mydata [23] =A [21 ];
		mydata [24] =A [26 ];
		mydata [25] =A [25 ];
		mydata [26] =A [24 ];
		return mydata;
	}

	/// <summary>
	/// Builds the mirrored code one character at a time; A must have at least 27 characters.
	/// </summary>
	private string Mirror(string A){
		string mydata = string.Empty;

		mydata += A [2];
		mydata += A [1];
		mydata += A [0];
		mydata += A [5];
		mydata += A [4];
		mydata += A [3];
		mydata += A [8];
		mydata += A [7];
		mydata += A [6];
		mydata += A [11];
		mydata += A [10];
		mydata += A [9];
		mydata += A [14];
		mydata += A [13];
		mydata += A [12];
		mydata += A [17];
		mydata += A [16];
		mydata += A [15];
		mydata += A [20];
		mydata += A [19];
		mydata += A [18];
		mydata += A [23];
		mydata += A [22];
		mydata += A [21];
		mydata += A [26];
		mydata += A [25];
		mydata += A [24];
		return mydata;
	}

	/// <summary>
	/// Swaps every A with B through the placeholders "&amp;" and "^". With A = "R" and B = "L",
	/// "RLLW" becomes "LRRW". A code that already contains either placeholder would come out
	/// changed.
	/// </summary>
	private string ReplaceCode(string code,string A,string B){
		string replacestr = code;
		replacestr=replacestr.Replace (A, "&");
		replacestr=replacestr.Replace (B, "^");
		replacestr=replacestr.Replace ("^", A);
		replacestr=replacestr.Replace ("&", B);
		return replacestr;
	}
}
