/*
 * Sets a block line's scale and shared material from an index into the UIManager's matstore, using
 * its own orignalindex at Start. Indexes 0 to 6 select that material and keep the line thicker.
 * Any other index thins the line and falls back to the material at orignalindex.
 */
using UnityEngine;

public class BlockLine : MonoBehaviour {

    public int orignalindex;

    public string linecode;
    Renderer renderer;
    UIManager manager;

    bool inited = false;
    /// <summary>
    /// Skipped if SetBtnShow already ran before Start, so an index set by another caller is not
    /// replaced by orignalindex.
    /// </summary>
    void Start()
    {
        if (!inited)
        {
            SetBtnShow(orignalindex);
        }
    }
    void Init()
    {
        if (inited)
        {
            return;
        }
        inited = true;
        renderer = GetComponent<Renderer>();
        manager = FindObjectOfType<UIManager>();
    }
    public void SetBtnShow(int index)
    {
        if (!inited)
        {
            Init();
        }
        // Only components under 0.3 change; for example, scale (0.05, 1, 0.05) with index 3
        // becomes (0.2, 1, 0.2).
        if(index>=0 && index<7)
        {
            transform.localScale = new Vector3((transform.localScale.x < 0.3f ? 0.2f : transform.localScale.x),
                    (transform.localScale.y < 0.3f ? 0.2f : transform.localScale.y), (transform.localScale.z < 0.3f ? 0.2f : transform.localScale.z));

        }else
        {
            // Components under 0.5 shrink to 0.05, and orignalindex then picks the material.
            transform.localScale = new Vector3((transform.localScale.x < 0.5f ? 0.05f : transform.localScale.x),
                    (transform.localScale.y < 0.5f ? 0.05f : transform.localScale.y), (transform.localScale.z < 0.5f ? 0.05f : transform.localScale.z));
            index = orignalindex;
        }
        if(renderer==null)
        {
            renderer = GetComponent<Renderer>();
        }

      
        renderer.sharedMaterial = manager.matstore[index];
    }
   
}
