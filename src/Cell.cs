/*
 * Gives a tile a random starting value when it appears. One case number picks both the tile's
 * number from the fixed power-of-two table and the sprite at the same index, so the table and
 * spriteRen must stay aligned index for index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Cell : MonoBehaviour {
    public int idCell; // chi so Cell
    public int posX; // vi tri x
    public int posY; // vi tri y
    public int levelCenter; // neu center = 1 bi on dao viec an thoi gian vd 4096 an vat anh sang 
    public bool isMove;// xac nhan xem Cell co di chuyen hay ko
    public Image renderCell;
    public int caseCell;// viec random sprite
    public int caseCell1;// viec random sprite
    /// <summary>
    /// Index i holds 2 to the power i+1, running from 2 up to 8192, and spriteRen is read at the
    /// same index for the matching art.
    /// </summary>
    private readonly int[] idCells = { 2, 4, 8, 16, 32, 64, 128, 256, 512, 1024, 2048, 4096, 8192 };// tu Cell

    public List<int> indexFocus = new List<int>(); // vi tri tren map
    public List<Sprite> spriteRen = new List<Sprite>(); // danh sach sprite
                                                        // Use this for initialization
    void Start ()
    {
        // The int overload excludes the upper bound, so caseCell is 0 to 5 and a new cell is 2, 4,
        // 8, 16, 32 or 64. For example, caseCell 3 gives idCell 16 and spriteRen[3]. spriteRen
        // needs at least six entries, or the lookup throws.
        caseCell = Random.Range(0, 6);
        
            switch (caseCell)
            {
                case 0:
                    idCell = idCells[caseCell];
                    renderCell.sprite = spriteRen[caseCell];
                    break;
                case 1:
                    idCell = idCells[caseCell];
                    renderCell.sprite = spriteRen[caseCell];
                    break;
                case 2:
                    idCell = idCells[caseCell];
                    renderCell.sprite = spriteRen[caseCell];
                    break;
                case 3:

                    idCell = idCells[caseCell];
                    renderCell.sprite = spriteRen[caseCell];
                    break;
                case 4:
                    idCell = idCells[caseCell];
                    renderCell.sprite = spriteRen[caseCell];
                    break;
                case 5:
                    idCell = idCells[caseCell];
                    renderCell.sprite = spriteRen[caseCell];
                    break;
                case 6:
                    idCell = idCells[caseCell];
                    renderCell.sprite = spriteRen[caseCell];
                    break;
                case 7:
                    idCell = idCells[caseCell];
                    renderCell.sprite = spriteRen[caseCell];
                    break;
                case 8:
                    idCell = idCells[caseCell];
                    renderCell.sprite = spriteRen[caseCell];
                    break;
                case 9:
                    idCell = idCells[caseCell];
                    renderCell.sprite = spriteRen[caseCell];
                    break;
                default:
                    break;
            }

    }
    
}
