/*
 * Paints a set of 27 blocks from a solution string and marks the lines that join neighbouring
 * blocks holding the same character. CleanModel resets every block to one material, rebuilds
 * linedictionary from the blocklines array keyed by line code, and passes -1 to every line. It
 * must run before ShowPartPuzzle, because CheckLineState finds lines through that dictionary.
 * ShowPartPuzzle walks the solution string one character per block index, paints only the blocks
 * whose character appears in the part code, records them in answermap, and calls CheckLineState
 * for each one, passing the material index through the curindex field. Neighbour indices differ by
 * 1, 3 or 9, which matches a 3x3x3 layout with index = layer*9 + row*3 + column.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// manager and blocks are used by both public methods, so they must be assigned before either
/// method is called.
/// </summary>
public class SomaModelController : MonoBehaviour {

	/// <summary>
	/// Only source for linedictionary; CheckLineState looks up codes "a_b" with the smaller index
	/// first, so each code it uses needs an entry here with that exact linecode.
	/// </summary>
	public BlockLine[] blocklines;

	/// <summary>
	/// Supplies the matstore materials and ConvertColorToIndex, which turns a solution character
	/// into a 1-based material number.
	/// </summary>
	public UIManager manager;

	/// <summary>
	/// Indexed by the same position as the solution string's characters and answermap's slots; each
	/// entry needs a Renderer, and there must be at least as many entries as the solution string
	/// has characters.
	/// </summary>
	public List<GameObject> blocks = new List<GameObject>();

	/// <summary>
	/// Material index of the block ShowPartPuzzle is handling right now; CheckLineState reads it
	/// instead of taking a parameter, so it only holds the right value during that call.
	/// </summary>
	private int curindex;

	/// <summary>
	/// Starts empty, so any CheckLineState lookup before CleanModel fills it throws
	/// KeyNotFoundException.
	/// </summary>
	public Dictionary<string,BlockLine> linedictionary = new Dictionary<string, BlockLine>();

	/// <summary>
	/// One slot per block, holding the solution character of each block shown in the current
	/// ShowPartPuzzle call and an empty string for the others, so a shown block never matches an
	/// unshown neighbour.
	/// </summary>
	private List<string> answermap = new List<string> ();

	/// <summary>
	/// Puts the model back to its blank state: all blocks on one material, the dictionary rebuilt,
	/// every line set to -1.
	/// </summary>
	public void CleanModel()
	{
		for (int x = 0; x < blocks.Count; x++) {		
			// Every block gets slot 7 of matstore, so matstore needs at least eight entries.
			blocks [x].GetComponent<Renderer> ().material = manager.matstore [7];		
		}
		// A fresh dictionary on each call lets CleanModel run repeatedly; Dictionary.Add still
		// throws ArgumentException if two blocklines entries share a linecode.
		linedictionary = new Dictionary<string, BlockLine> ();
		for (int y = 0; y < blocklines.Length; y++) {
			linedictionary.Add (blocklines [y].linecode, blocklines [y]);
		}

		foreach (BlockLine lines in linedictionary.Values) {
			// -1 is the same value CheckLineState passes when two neighbouring blocks differ, so
			// after this every line is in its non-matching state.
			lines.SetBtnShow (-1);
		}	
	}

	/// <summary>
	/// solutioncode gives one character per block index and partcode lists the characters to show.
	/// With partcode "12", for example, only positions holding '1' or '2' are painted, and all
	/// other blocks keep whatever material they had before, so CleanModel has to run first to clear
	/// earlier colours. A solutioncode longer than 27 characters, or longer than blocks, throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public void ShowPartPuzzle(string solutioncode,string partcode)
	{
		// Rebuilt as 27 empty strings on every call so characters from an earlier part never count
		// as matches; 27 slots also cover index 26, the highest neighbour CheckLineState reads.
		answermap.Clear ();
		for (int x = 0; x < 27; x++) {
			answermap.Add (string.Empty);		
		}

		for (int x = 0; x < solutioncode.Length; x++) {					
			// A substring test on the one-character string, so the order and repeats of characters
			// in partcode make no difference.
			if (partcode.Contains (solutioncode [x].ToString ()) == true) {				
				//如果包含当前的数值
				string tmp = solutioncode [x].ToString ();
				// The returned text must be accepted by int.Parse; otherwise FormatException ends
				// the loop partway, leaving only the earlier blocks painted.
				tmp = manager.ConvertColorToIndex (tmp);

				// Shifted down by one, so a returned "3" gives curindex 2 and selects matstore[2];
				// the number must be between 1 and matstore's size.
				curindex = int.Parse (tmp) - 1;		
				blocks [x].GetComponent<Renderer> ().material = manager.matstore [curindex];												
				// Stored before CheckLineState runs, because that method compares this very slot
				// with the neighbours' slots.
				answermap [x] = solutioncode [x].ToString ();			
				// Blocks are checked in index order as they are shown. A line between two shown
				// blocks is first set to -1 when its lower end is visited, because the higher slot
				// is still empty, and then corrected when its higher end is visited. After the
				// loop, every line touching a shown block reflects the final answermap, and lines
				// between two unshown blocks keep their earlier state.
				CheckLineState (x);			
			}						
		}
	}

	/// <summary>
	/// For block index, visits each neighbour and sets their shared line to curindex if both
	/// answermap slots hold the same character, or to -1 if not. Each pair appears in both
	/// endpoints' cases under the same key, so adding or changing a line means editing two cases
	/// and blocklines together. An index outside 0 to 26 matches no case and changes nothing.
	/// </summary>
	private void CheckLineState(int index)
	{		
		switch (index) {
		// Corner blocks such as 0 have three neighbours, at +1, +3 and +9.
		case 0:
			if (answermap [1] == answermap [0]) {			
				// curindex comes from block 0's own character; when the characters match it equals
				// the neighbour's material as long as ConvertColorToIndex gives equal results for
				// equal characters.
				linedictionary ["0_1"].SetBtnShow (curindex);
			}else {			
				// Also taken when block 1 has not been shown in this call, since its slot is still
				// an empty string.
				linedictionary ["0_1"].SetBtnShow (-1);
			}

			if (answermap [3] == answermap [0]) {			
				linedictionary ["0_3"].SetBtnShow (curindex);
			}else {			
				linedictionary ["0_3"].SetBtnShow (-1);
			}

			if (answermap [9] == answermap [0]) {			
				linedictionary ["0_9"].SetBtnShow (curindex);
			}else {			
				linedictionary ["0_9"].SetBtnShow (-1);
			}
			break;
		// Edge blocks such as 1 have four neighbours: two in their row, one in the next row and
		// one in the next layer.
		case 1:
			if (answermap [0] == answermap [1]) {			
				linedictionary ["0_1"].SetBtnShow (curindex);
			}else {			
				linedictionary ["0_1"].SetBtnShow (-1);
			}

			if (answermap [2] == answermap [1]) {			
				linedictionary ["1_2"].SetBtnShow (curindex);
			}else {			
				linedictionary ["1_2"].SetBtnShow (-1);
			}

			if (answermap [4] == answermap [1]) {			
				linedictionary ["1_4"].SetBtnShow (curindex);
			} else {			
				linedictionary ["1_4"].SetBtnShow (-1);
			}

			if (answermap [10] == answermap [1]) {			
				linedictionary ["1_10"].SetBtnShow (curindex);
			} else {			
				linedictionary ["1_10"].SetBtnShow (-1);
			}
			break;
		case 2:
			if (answermap [1] == answermap [2]) {			
				linedictionary ["1_2"].SetBtnShow (curindex);
			}else {			
				linedictionary ["1_2"].SetBtnShow (-1);
			}

			if (answermap [5] == answermap [2]) {			
				linedictionary ["2_5"].SetBtnShow (curindex);
			}else {			
				linedictionary ["2_5"].SetBtnShow (-1);
			}

			if (answermap [11] == answermap [2]) {			
				linedictionary ["2_11"].SetBtnShow (curindex);
			}else {			
				linedictionary ["2_11"].SetBtnShow (-1);
			}			
			break;
		case 3:
			if (answermap [0] == answermap [3]) {			
				linedictionary ["0_3"].SetBtnShow (curindex);
			}else {			
				linedictionary ["0_3"].SetBtnShow (-1);
			}

			if (answermap [4] == answermap [3]) {			
				linedictionary ["3_4"].SetBtnShow (curindex);
			}else {			
				linedictionary ["3_4"].SetBtnShow (-1);
			}

			if (answermap [6] == answermap [3]) {			
				linedictionary ["3_6"].SetBtnShow (curindex);
			}else {			
				linedictionary ["3_6"].SetBtnShow (-1);
			}

			if (answermap [12] == answermap [3]) {			
				linedictionary ["3_12"].SetBtnShow (curindex);
			}else {			
				linedictionary ["3_12"].SetBtnShow (-1);
			}
			break;
		// Centre of the first layer: its four neighbours in the layer plus 13 in the next layer
		// make five checks.
		case 4:
			if (answermap [1] == answermap [4]) {			
				linedictionary ["1_4"].SetBtnShow (curindex);
			}else {			
				linedictionary ["1_4"].SetBtnShow (-1);
			}

			if (answermap [3] == answermap [4]) {			
				linedictionary ["3_4"].SetBtnShow (curindex);
			}else {			
				linedictionary ["3_4"].SetBtnShow (-1);
			}

			if (answermap [5] == answermap [4]) {			
				linedictionary ["4_5"].SetBtnShow (curindex);
			}else {			
				linedictionary ["4_5"].SetBtnShow (-1);
			}

			if (answermap [7] == answermap [4]) {			
				linedictionary ["4_7"].SetBtnShow (curindex);
			}else {			
				linedictionary ["4_7"].SetBtnShow (-1);
			}

			if (answermap [13] == answermap [4]) {			
				linedictionary ["4_13"].SetBtnShow (curindex);
			}else {			
				linedictionary ["4_13"].SetBtnShow (-1);
			}
			break;
		case 5:
			if (answermap [2] == answermap [5]) {			
				linedictionary ["2_5"].SetBtnShow (curindex);
			}else {			
				linedictionary ["2_5"].SetBtnShow (-1);
			}

			if (answermap [4] == answermap [5]) {			
				linedictionary ["4_5"].SetBtnShow (curindex);
			}else {			
				linedictionary ["4_5"].SetBtnShow (-1);
			}

			if (answermap [8] == answermap [5]) {			
				linedictionary ["5_8"].SetBtnShow (curindex);
			}else {			
				linedictionary ["5_8"].SetBtnShow (-1);
			}

			if (answermap [14] == answermap [5]) {			
				linedictionary ["5_14"].SetBtnShow (curindex);
			}else {			
				linedictionary ["5_14"].SetBtnShow (-1);
			}
			break;
		case 6:
			if (answermap [3] == answermap [6]) {			
				linedictionary ["3_6"].SetBtnShow (curindex);
			}else {			
				linedictionary ["3_6"].SetBtnShow (-1);
			}

			if (answermap [7] == answermap [6]) {			
				linedictionary ["6_7"].SetBtnShow (curindex);
			}else {			
				linedictionary ["6_7"].SetBtnShow (-1);
			}

			if (answermap [15] == answermap [6]) {			
				linedictionary ["6_15"].SetBtnShow (curindex);
			}else {			
				linedictionary ["6_15"].SetBtnShow (-1);
			}
			break;
		case 7:
			if (answermap [4] == answermap [7]) {			
				linedictionary ["4_7"].SetBtnShow (curindex);
			}else {			
				linedictionary ["4_7"].SetBtnShow (-1);
			}

			if (answermap [6] == answermap [7]) {			
				linedictionary ["6_7"].SetBtnShow (curindex);
			}else {			
				linedictionary ["6_7"].SetBtnShow (-1);
			}

			if (answermap [8] == answermap [7]) {			
				linedictionary ["7_8"].SetBtnShow (curindex);
			}else {			
				linedictionary ["7_8"].SetBtnShow (-1);
			}

			if (answermap [16] == answermap [7]) {			
				linedictionary ["7_16"].SetBtnShow (curindex);
			}else {			
				linedictionary ["7_16"].SetBtnShow (-1);
			}
			break;
		case 8:
			if (answermap [5] == answermap [8]) {			
				linedictionary ["5_8"].SetBtnShow (curindex);
			}else {			
				linedictionary ["5_8"].SetBtnShow (-1);
			}

			if (answermap [7] == answermap [8]) {			
				linedictionary ["7_8"].SetBtnShow (curindex);
			}else {			
				linedictionary ["7_8"].SetBtnShow (-1);
			}

			if (answermap [17] == answermap [8]) {			
				linedictionary ["8_17"].SetBtnShow (curindex);
			}else {			
				linedictionary ["8_17"].SetBtnShow (-1);
			}
			break;
		// Block 9 starts the middle layer, so it links down to 0 and up to 18 as well as to 10 and
		// 12.
		case 9:
			if (answermap [0] == answermap [9]) {			
				linedictionary ["0_9"].SetBtnShow (curindex);
			}else {			
				linedictionary ["0_9"].SetBtnShow (-1);
			}

			if (answermap [10] == answermap [9]) {			
				linedictionary ["9_10"].SetBtnShow (curindex);
			}else {			
				linedictionary ["9_10"].SetBtnShow (-1);
			}

			if (answermap [12] == answermap [9]) {			
				linedictionary ["9_12"].SetBtnShow (curindex);
			}else {			
				linedictionary ["9_12"].SetBtnShow (-1);
			}

			if (answermap [18] == answermap [9]) {			
				linedictionary ["9_18"].SetBtnShow (curindex);
			}else {			
				linedictionary ["9_18"].SetBtnShow (-1);
			}
			break;
		// Centre of a face in the middle layer: five neighbours, 1 and 19 across layers and 9, 11
		// and 13 within it.
		case 10:
			if (answermap [1] == answermap [10]) {			
				linedictionary ["1_10"].SetBtnShow (curindex);
			}else {			
				linedictionary ["1_10"].SetBtnShow (-1);
			}

			if (answermap [9] == answermap [10]) {			
				linedictionary ["9_10"].SetBtnShow (curindex);
			}else {			
				linedictionary ["9_10"].SetBtnShow (-1);
			}

			if (answermap [11] == answermap [10]) {			
				linedictionary ["10_11"].SetBtnShow (curindex);
			}else {			
				linedictionary ["10_11"].SetBtnShow (-1);
			}

			if (answermap [13] == answermap [10]) {			
				linedictionary ["10_13"].SetBtnShow (curindex);
			}else {			
				linedictionary ["10_13"].SetBtnShow (-1);
			}

			if (answermap [19] == answermap [10]) {			
				linedictionary ["10_19"].SetBtnShow (curindex);
			}else {			
				linedictionary ["10_19"].SetBtnShow (-1);
			}
			break;
		case 11:
			if (answermap [2] == answermap [11]) {			
				linedictionary ["2_11"].SetBtnShow (curindex);
			}else {			
				linedictionary ["2_11"].SetBtnShow (-1);
			}

			if (answermap [10] == answermap [11]) {			
				linedictionary ["10_11"].SetBtnShow (curindex);
			}else {			
				linedictionary ["10_11"].SetBtnShow (-1);
			}

			if (answermap [14] == answermap [11]) {			
				linedictionary ["11_14"].SetBtnShow (curindex);
			}else {			
				linedictionary ["11_14"].SetBtnShow (-1);
			}

			if (answermap [20] == answermap [11]) {			
				linedictionary ["11_20"].SetBtnShow (curindex);
			}else {			
				linedictionary ["11_20"].SetBtnShow (-1);
			}
			break;
		case 12:
			if (answermap [3] == answermap [12]) {			
				linedictionary ["3_12"].SetBtnShow (curindex);
			}else {			
				linedictionary ["3_12"].SetBtnShow (-1);
			}

			if (answermap [9] == answermap [12]) {			
				linedictionary ["9_12"].SetBtnShow (curindex);
			}else {			
				linedictionary ["9_12"].SetBtnShow (-1);
			}

			if (answermap [13] == answermap [12]) {			
				linedictionary ["12_13"].SetBtnShow (curindex);
			}else {			
				linedictionary ["12_13"].SetBtnShow (-1);
			}

			if (answermap [15] == answermap [12]) {			
				linedictionary ["12_15"].SetBtnShow (curindex);
			}else {			
				linedictionary ["12_15"].SetBtnShow (-1);
			}

			if (answermap [21] == answermap [12]) {			
				linedictionary ["12_21"].SetBtnShow (curindex);
			}else {			
				linedictionary ["12_21"].SetBtnShow (-1);
			}
			break;
		// The middle block is the only one whose offsets of plus or minus 1, 3 and 9 all exist,
		// giving six lines.
		case 13:
			if (answermap [4] == answermap [13]) {			
				linedictionary ["4_13"].SetBtnShow (curindex);
			}else {			
				linedictionary ["4_13"].SetBtnShow (-1);
			}

			if (answermap [10] == answermap [13]) {			
				linedictionary ["10_13"].SetBtnShow (curindex);
			}else {			
				linedictionary ["10_13"].SetBtnShow (-1);
			}

			if (answermap [12] == answermap [13]) {			
				linedictionary ["12_13"].SetBtnShow (curindex);
			}else {			
				linedictionary ["12_13"].SetBtnShow (-1);
			}

			if (answermap [14] == answermap [13]) {			
				linedictionary ["13_14"].SetBtnShow (curindex);
			}else {			
				linedictionary ["13_14"].SetBtnShow (-1);
			}

			if (answermap [16] == answermap [13]) {			
				linedictionary ["13_16"].SetBtnShow (curindex);
			}else {			
				linedictionary ["13_16"].SetBtnShow (-1);
			}

			if (answermap [22] == answermap [13]) {			
				linedictionary ["13_22"].SetBtnShow (curindex);
			}else {			
				linedictionary ["13_22"].SetBtnShow (-1);
			}
			break;
		case 14:
			if (answermap [5] == answermap [14]) {			
				linedictionary ["5_14"].SetBtnShow (curindex);
			}else {			
				linedictionary ["5_14"].SetBtnShow (-1);
			}

			if (answermap [11] == answermap [14]) {			
				linedictionary ["11_14"].SetBtnShow (curindex);
			}else {			
				linedictionary ["11_14"].SetBtnShow (-1);
			}

			if (answermap [13] == answermap [14]) {			
				linedictionary ["13_14"].SetBtnShow (curindex);
			}else {			
				linedictionary ["13_14"].SetBtnShow (-1);
			}

			if (answermap [17] == answermap [14]) {			
				linedictionary ["14_17"].SetBtnShow (curindex);
			}else {			
				linedictionary ["14_17"].SetBtnShow (-1);
			}

			if (answermap [23] == answermap [14]) {			
				linedictionary ["14_23"].SetBtnShow (curindex);
			}else {			
				linedictionary ["14_23"].SetBtnShow (-1);
			}
			break;
		case 15:
			if (answermap [6] == answermap [15]) {			
				linedictionary ["6_15"].SetBtnShow (curindex);
			}else {			
				linedictionary ["6_15"].SetBtnShow (-1);
			}

			if (answermap [12] == answermap [15]) {			
				linedictionary ["12_15"].SetBtnShow (curindex);
			}else {			
				linedictionary ["12_15"].SetBtnShow (-1);
			}

			if (answermap [16] == answermap [15]) {			
				linedictionary ["15_16"].SetBtnShow (curindex);
			}else {			
				linedictionary ["15_16"].SetBtnShow (-1);
			}

			if (answermap [24] == answermap [15]) {			
				linedictionary ["15_24"].SetBtnShow (curindex);
			}else {			
				linedictionary ["15_24"].SetBtnShow (-1);
			}
			break;
		case 16:
			if (answermap [7] == answermap [16]) {			
				linedictionary ["7_16"].SetBtnShow (curindex);
			}else {			
				linedictionary ["7_16"].SetBtnShow (-1);
			}

			if (answermap [13] == answermap [16]) {			
				linedictionary ["13_16"].SetBtnShow (curindex);
			}else {			
				linedictionary ["13_16"].SetBtnShow (-1);
			}

			if (answermap [15] == answermap [16]) {			
				linedictionary ["15_16"].SetBtnShow (curindex);
			}else {			
				linedictionary ["15_16"].SetBtnShow (-1);
			}

			if (answermap [17] == answermap [16]) {			
				linedictionary ["16_17"].SetBtnShow (curindex);
			}else {			
				linedictionary ["16_17"].SetBtnShow (-1);
			}

			if (answermap [25] == answermap [16]) {			
				linedictionary ["16_25"].SetBtnShow (curindex);
			}else {			
				linedictionary ["16_25"].SetBtnShow (-1);
			}
			break;
		case 17:
			if (answermap [8] == answermap [17]) {			
				linedictionary ["8_17"].SetBtnShow (curindex);
			}else {			
				linedictionary ["8_17"].SetBtnShow (-1);
			}

			if (answermap [14] == answermap [17]) {			
				linedictionary ["14_17"].SetBtnShow (curindex);
			}else {			
				linedictionary ["14_17"].SetBtnShow (-1);
			}

			if (answermap [16] == answermap [17]) {			
				linedictionary ["16_17"].SetBtnShow (curindex);
			}else {			
				linedictionary ["16_17"].SetBtnShow (-1);
			}

			if (answermap [26] == answermap [17]) {			
				linedictionary ["17_26"].SetBtnShow (curindex);
			}else {			
				linedictionary ["17_26"].SetBtnShow (-1);
			}
			break;
		// Corner of the last layer: no +9 neighbour remains, so only 9, 19 and 21 are checked.
		case 18:
			if (answermap [9] == answermap [18]) {			
				linedictionary ["9_18"].SetBtnShow (curindex);
			}else {			
				linedictionary ["9_18"].SetBtnShow (-1);
			}

			if (answermap [19] == answermap [18]) {			
				linedictionary ["18_19"].SetBtnShow (curindex);
			}else {			
				linedictionary ["18_19"].SetBtnShow (-1);
			}

			if (answermap [21] == answermap [18]) {			
				linedictionary ["18_21"].SetBtnShow (curindex);
			}else {			
				linedictionary ["18_21"].SetBtnShow (-1);
			}
			break;
		case 19:
			if (answermap [10] == answermap [19]) {			
				linedictionary ["10_19"].SetBtnShow (curindex);
			}else {			
				linedictionary ["10_19"].SetBtnShow (-1);
			}

			if (answermap [18] == answermap [19]) {			
				linedictionary ["18_19"].SetBtnShow (curindex);
			}else {			
				linedictionary ["18_19"].SetBtnShow (-1);
			}

			if (answermap [20] == answermap [19]) {			
				linedictionary ["19_20"].SetBtnShow (curindex);
			}else {			
				linedictionary ["19_20"].SetBtnShow (-1);
			}

			if (answermap [22] == answermap [19]) {			
				linedictionary ["19_22"].SetBtnShow (curindex);
			}else {			
				linedictionary ["19_22"].SetBtnShow (-1);
			}
			break;
		case 20:
			if (answermap [11] == answermap [20]) {			
				linedictionary ["11_20"].SetBtnShow (curindex);
			}else {			
				linedictionary ["11_20"].SetBtnShow (-1);
			}

			if (answermap [19] == answermap [20]) {			
				linedictionary ["19_20"].SetBtnShow (curindex);
			}else {			
				linedictionary ["19_20"].SetBtnShow (-1);
			}

			if (answermap [23] == answermap [20]) {			
				linedictionary ["20_23"].SetBtnShow (curindex);
			}else {			
				linedictionary ["20_23"].SetBtnShow (-1);
			}
			break;
		case 21:
			if (answermap [12] == answermap [21]) {			
				linedictionary ["12_21"].SetBtnShow (curindex);
			}else {			
				linedictionary ["12_21"].SetBtnShow (-1);
			}

			if (answermap [18] == answermap [21]) {			
				linedictionary ["18_21"].SetBtnShow (curindex);
			}else {			
				linedictionary ["18_21"].SetBtnShow (-1);
			}

			if (answermap [22] == answermap [21]) {			
				linedictionary ["21_22"].SetBtnShow (curindex);
			}else {			
				linedictionary ["21_22"].SetBtnShow (-1);
			}

			if (answermap [24] == answermap [21]) {			
				linedictionary ["21_24"].SetBtnShow (curindex);
			}else {			
				linedictionary ["21_24"].SetBtnShow (-1);
			}
			break;
		case 22:
			if (answermap [13] == answermap [22]) {			
				linedictionary ["13_22"].SetBtnShow (curindex);
			}else {			
				linedictionary ["13_22"].SetBtnShow (-1);
			}

			if (answermap [19] == answermap [22]) {			
				linedictionary ["19_22"].SetBtnShow (curindex);
			}else {			
				linedictionary ["19_22"].SetBtnShow (-1);
			}

			if (answermap [21] == answermap [22]) {			
				linedictionary ["21_22"].SetBtnShow (curindex);
			}else {			
				linedictionary ["21_22"].SetBtnShow (-1);
			}

			if (answermap [23] == answermap [22]) {			
				linedictionary ["22_23"].SetBtnShow (curindex);
			}else {			
				linedictionary ["22_23"].SetBtnShow (-1);
			}

			if (answermap [25] == answermap [22]) {			
				linedictionary ["22_25"].SetBtnShow (curindex);
			}else {			
				linedictionary ["22_25"].SetBtnShow (-1);
			}
			break;
		case 23:
			if (answermap [14] == answermap [23]) {			
				linedictionary ["14_23"].SetBtnShow (curindex);
			}else {			
				linedictionary ["14_23"].SetBtnShow (-1);
			}

			if (answermap [20] == answermap [23]) {			
				linedictionary ["20_23"].SetBtnShow (curindex);
			}else {			
				linedictionary ["20_23"].SetBtnShow (-1);
			}

			if (answermap [22] == answermap [23]) {			
				linedictionary ["22_23"].SetBtnShow (curindex);
			}else {			
				linedictionary ["22_23"].SetBtnShow (-1);
			}

			if (answermap [26] == answermap [23]) {			
				linedictionary ["23_26"].SetBtnShow (curindex);
			}else {			
				linedictionary ["23_26"].SetBtnShow (-1);
			}
			break;
		case 24:
			if (answermap [15] == answermap [24]) {			
				linedictionary ["15_24"].SetBtnShow (curindex);
			}else {			
				linedictionary ["15_24"].SetBtnShow (-1);
			}

			if (answermap [21] == answermap [24]) {			
				linedictionary ["21_24"].SetBtnShow (curindex);
			}else {			
				linedictionary ["21_24"].SetBtnShow (-1);
			}

			if (answermap [25] == answermap [24]) {			
				linedictionary ["24_25"].SetBtnShow (curindex);
			}else {			
				linedictionary ["24_25"].SetBtnShow (-1);
			}
			break;
		case 25:
			if (answermap [16] == answermap [25]) {			
				linedictionary ["16_25"].SetBtnShow (curindex);
			}else {			
				linedictionary ["16_25"].SetBtnShow (-1);
			}

			if (answermap [22] == answermap [25]) {			
				linedictionary ["22_25"].SetBtnShow (curindex);
			}else {			
				linedictionary ["22_25"].SetBtnShow (-1);
			}

			if (answermap [24] == answermap [25]) {			
				linedictionary ["24_25"].SetBtnShow (curindex);
			}else {			
				linedictionary ["24_25"].SetBtnShow (-1);
			}

			if (answermap [26] == answermap [25]) {			
				linedictionary ["25_26"].SetBtnShow (curindex);
			}else {			
				linedictionary ["25_26"].SetBtnShow (-1);
			}
			break;
		// Last index: its neighbours 17, 23 and 25 are all lower, so when 26 is shown the loop
		// never returns to these three lines, and the values set here are final for this call.
		case 26:
			if (answermap [17] == answermap [26]) {			
				linedictionary ["17_26"].SetBtnShow (curindex);
			}else {			
				linedictionary ["17_26"].SetBtnShow (-1);
			}

			if (answermap [23] == answermap [26]) {			
				linedictionary ["23_26"].SetBtnShow (curindex);
			}else {			
				linedictionary ["23_26"].SetBtnShow (-1);
			}

			if (answermap [25] == answermap [26]) {			
				linedictionary ["25_26"].SetBtnShow (curindex);
			}else {			
				linedictionary ["25_26"].SetBtnShow (-1);
			}
			// Without this break, control would not fall into the closing brace cleanly; C#
			// requires every case section to end in a jump.
			break;
		}		
	}
}
