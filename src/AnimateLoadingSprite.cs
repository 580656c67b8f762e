/*
 * Plays a sprite-sheet animation. Each frame it picks a grid cell from elapsed time, then sets the
 * main texture offset and scale on the renderer's material so that only that cell shows.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimateLoadingSprite : MonoBehaviour
{
    public AnimateLoadingSprite()
    {
        colCount = 4;
        rowCount = 4;
        totalCells = 16;
        fps = 10;
    }

    public virtual void Update()
    {
        SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps);
    }

    public virtual void SetSpriteAnimation(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps)
    {
        // The cell index is frames elapsed at fps, wrapped by totalCells. At 10 fps with 16 cells,
        // the cycle repeats every 1.6 seconds.
        int index = (int)Mathf.Floor(Time.time * fps);
        index %= totalCells;
        Vector2 cellSize = new Vector2(1f / colCount, 1f / rowCount);
        int column = index % colCount;
        int row = index / colCount;
        // Texture V runs bottom-up, so rows count down from the top. In a 4x4 grid, index 5 gives
        // column 1, row 1 and offset (0.25, 0.5).
        offset = new Vector2((column + colNumber) * cellSize.x, 1f - cellSize.y - (row + rowNumber) * cellSize.y);
        renderer.material.SetTextureOffset("_MainTex", offset);
        renderer.material.SetTextureScale("_MainTex", cellSize);
    }

    public virtual void Main()
    {
    }

    public int colCount;
    public int rowCount;
    public int rowNumber;
    public int colNumber;
    public int totalCells;
    public int fps;
    public Vector2 offset;
}
