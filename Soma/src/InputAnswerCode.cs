/*
 * Passes the text entered for slot index to the game manager's solution codes, and empties the
 * attached InputField on Clear.
 */
using UnityEngine;
using UnityEngine.UI;
public class InputAnswerCode : MonoBehaviour {
    public int index = 0;
    public void InputCode(string code)
    {
        SomaGameManager.GetInstance().SetSoluteCode(index, code);
    }
    public void Clear()
    {
        this.GetComponent<InputField>().text = string.Empty;
    }
}
