/*
 * After a one-second pause, eases the assigned RectTransform's z rotation toward -45 degrees, then
 * loads the scene named soma 0.2 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class LogoAnimate : MonoBehaviour
{
    public RectTransform tran;


    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(PlayAnimate());
    }

    IEnumerator PlayAnimate()
    {
        float eulerAngles = 45f;
        yield return new WaitForSeconds(1f);
        while (eulerAngles > 0)
        {
            // Each frame keeps 90% of the remaining offset: 45, 40.5, 36.45 and so on, dropping
            // under 0.01 after about 80 frames.
            eulerAngles = Mathf.Lerp(eulerAngles, 0, 0.1f);
            // Snapping to zero ends the loop and sets the rotation to exactly -45.
            if (eulerAngles < 0.01f)
            {
                eulerAngles = 0.0f;
            }

            tran.eulerAngles = new Vector3(0, 0, -45 + eulerAngles);
            yield return null;
        }

        yield return new WaitForSeconds(0.2f);

        SceneManager.LoadScene("soma");

    }

}
