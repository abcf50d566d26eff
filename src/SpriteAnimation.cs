/*
 * Steps a renderer's main texture through a grid of sprite cells. The floored animationIndex picks
 * a cell, and the texture offset and scale are written only when that cell changes. In edit mode
 * it writes to the shared material; in play mode it uses the renderer's own material instance,
 * which OnDestroy destroys.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SpriteAnimation : MonoBehaviour
{
    public int colCount;
    public int rowCount;
    public int startingCol;
    public int startingRow;
    public int totalCells;
    public float animationIndex;
    private int? lastAnimationIndex = null;
    private Material mat;

    private void Awake()
    {
        lastAnimationIndex = null;
        updateAnimation();
    }
    private void Update()
    {
        updateAnimation();
    }
    void OnDestroy()
    {
        // Only a material other than the shared one is destroyed, so the shared asset used in edit
        // mode is kept.
        if (GameObjectUtil.Exists(mat) && mat != GetComponent<Renderer>().sharedMaterial)
        {
            GameObjectUtil.Destroy(mat);
            mat = null;
        }
    }

    private void updateAnimation()
    {
        int currentAnimationIndex = Mathf.FloorToInt(animationIndex);
        if (lastAnimationIndex != currentAnimationIndex || lastAnimationIndex == null)
        {
            lastAnimationIndex = currentAnimationIndex;
            // Counts below 1 are treated as 1 so the divisions never hit zero.
            int c = Mathf.Max(colCount, 1);
            int r = Mathf.Max(rowCount, 1);
            Vector2 size = new Vector2(1.0f / c, 1.0f / r);
            // Cells run left to right, then row by row, so with 4 columns index 6 is column 2, row
            // 1.
            int col = currentAnimationIndex % c;
            int row = currentAnimationIndex / c;
            // The y offset counts down from the top of the texture. For a 4 by 4 grid with no
            // starting cell, index 6 gives offset (0.5, 0.5) and scale (0.25, 0.25).
            Vector2 offset = new Vector2((col + startingCol) * size.x, 1.0f - size.y - (row + startingRow) * size.y);
                
            if (mat == null)
            {
                if (Application.isEditor && !Application.isPlaying)
                {
                    mat = GetComponent<Renderer>().sharedMaterial;
                }
                else
                {
                    mat = GetComponent<Renderer>().material;
                }
            }

            if (mat != null)
            {
                mat.SetTextureOffset("_MainTex", offset);
                mat.SetTextureScale("_MainTex", size);
            }
        }
    }
}
