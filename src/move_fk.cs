/*
 * Runs a 3×3 sliding-tile puzzle in which tile 9 stands for the empty cell. list holds the current
 * layout by rows, and btnRoot holds the tile objects "1" to "9". posRoot holds slot markers "1" to
 * "9" whose positions define the cells; marker "9" is also moved to follow the gap. init shuffles
 * to a solvable layout and places the tiles. Click1 slides a tapped tile into an adjacent gap
 * through move1 and DOTween, and check calls onOpen once list equals solvedList.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class move_fk : baseGuizi
{
    private int[,] solvedList;//方块的正确位置
    private int[,] list;//当前的方块位置
    private Transform btnRoot;
    private Transform PosRoot;
    private Vector3 oldPos;
    private bool isOver = false;
    bool isInit;

    // Use this for initialization
    void Start()
    {
        solvedList = new int[,] { { 1, 2, 3 }, { 4, 5, 6 }, { 7, 8, 9 } };
        list = new int[,] { { 1, 2, 3 }, { 4, 5, 6 }, { 7, 8, 9 } };
        btnRoot = this.transform.Find("btnRoot");
        PosRoot = this.transform.Find("posRoot");
        // Keeps the starting position of marker "9", because init and move1 move that marker to
        // wherever the gap is; init puts it back first so that slot 9 again means the bottom-right
        // cell.
        oldPos = PosRoot.Find("9").localPosition;
        init();
    }

    protected new void OnEnable()
    {
        base.OnEnable();
        // isInit prevents running init before Start has found the roots, since OnEnable comes
        // first on the first activation.
        if (isInit)
        {
            init();
        }
    }

    void init()
    {
        PosRoot.Find("9").localPosition = oldPos;
        ArrayList tiles = new ArrayList();
        for (int i = 0; i < 9; i++)
        {
            tiles.Add(i + 1);
        }
        tiles = RandomSort(tiles);

        // On a board three cells wide, a layout is solvable exactly when the number of inverted
        // pairs among tiles 1 to 8, ignoring the gap, is even.
        int inversions = 0;
        for (int i = 0; i < 9; i++)
        {
            for (int j = i + 1; j < 9; j++)
            {
                if ((int)tiles[i] != 9 && (int)tiles[j] != 9 && (int)tiles[i] > (int)tiles[j])
                {
                    inversions++;
                }
            }
        }
        // Swapping two adjacent real tiles changes the count by exactly one, making it even. E.g.
        // tiles = 9,3,1,... with 3 and 1 inverted: first = 1, second = 2, giving 9,1,3,...
        if (inversions % 2 == 1)
        {
            int first = (int)tiles[0] == 9 ? 1 : 0;
            int second = (int)tiles[first + 1] == 9 ? first + 2 : first + 1;
            object temp = tiles[first];
            tiles[first] = tiles[second];
            tiles[second] = temp;
        }

        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                // Row-major fill: for example, tiles[5] goes to list[1, 2].
                list[i, j] = (int)tiles[i * 3 + j];
            }
        }

        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                print(list[i, j]);
                // Tile n is moved to the slot marker of its cell, so btnRoot needs a child named
                // for each value 1 to 9 and posRoot needs a marker for each cell.
                btnRoot.Find(list[i, j] + "").localPosition = PosRoot.Find((i * 3 + j + 1) + "").localPosition;
            }
        }

        isInit = true;

        // list is a permutation of 1 to 9, so 9 is always found here.
        int index = getCellIndex(9);

        if(index == -1)
        {
            return;
        }

        // Moves marker "9" onto the gap's cell. For example, a gap at index 4 takes marker "5"'s
        // position, while a gap at index 8 leaves it where it is.
        PosRoot.Find("9").localPosition = PosRoot.Find((index + 1) + "").localPosition; 
    }

    private int getCellIndex(int numb)
    {
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (list[i, j] == numb)
                {
                    return i * 3 + j;
                }
            }
        }

        return -1;
    }

    private bool isInList(int numb)
    {
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (list[i, j] == numb)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Returns {row, column} of the value, or null when the value is not in the grid, which Click1
    /// treats as a tap to ignore.
    /// </summary>
    private int[] GetIndex(int numb)
    {
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (list[i, j] == numb)
                {
                    return new int[2] { i, j };
                }
            }
        }

        print(123123123);

        return null;
    }

    /// <summary>
    /// The GameObject's name must parse as an integer. Neighbours are tried left, right, up, then
    /// down; only one cell holds 9, so at most one branch moves the tile. Example: a tile at [1, 0]
    /// with the gap at [1, 1] takes the second branch.
    /// </summary>
    public void Click1(GameObject go)
    {

        if (isOver)
        {
            return;
        }
        int[] index = GetIndex(int.Parse(go.name));

        if (index == null)
        {
            return;
        }

        if (index[1] - 1 >= 0 &&
            list[index[0], index[1] - 1] == 9
            )
        {
            move1(go.transform, index, new int[2] { index[0], index[1] - 1 });
        }
        else if (index[1] + 1 < 3 &&
                 list[index[0], index[1] + 1] == 9
                )
        {
            move1(go.transform, index, new int[2] { index[0], index[1] + 1 });
        }
        else if (index[0] - 1 >= 0 &&
                 list[index[0] - 1, index[1]] == 9
                )
        {
            move1(go.transform, index, new int[2] { index[0] - 1, index[1] });
        }
        else if (index[0] + 1 < 3 &&
                 list[index[0] + 1, index[1]] == 9
                )
        {
            move1(go.transform, index, new int[2] { index[0] + 1, index[1] });
        }
    }

    void move1(Transform tr, int[] start, int[] target)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

        // A tile tapped again mid-slide first lands, so the gap takes its cell's position.
        tr.DOKill(true);
        Vector3 tileOldPos = tr.localPosition;
        // The target cell holds 9, so this finds marker "9", the gap. The tile slides there over
        // 0.3 while the marker jumps at once to where the tile was.
        tr.DOLocalMove(PosRoot.Find(list[target[0], target[1]] + "").localPosition, 0.3f);
        PosRoot.Find(list[target[0], target[1]] + "").localPosition = tileOldPos;

        // list is updated before the tween ends, so check and the next tap already see the new
        // layout.
        list[start[0], start[1]] = 9;
        list[target[0], target[1]] = int.Parse(tr.name);
        check();
    }

    /// <summary>
    /// Called after every move. Any cell that differs from the 1-to-9 row order means unsolved, so
    /// onOpen runs only once the gap is back at the bottom right.
    /// </summary>
    void check()
    {
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (list[i, j] != solvedList[i, j])
                {
                    return;
                }
            }
        }

        onOpen();       
    }

    private int GetIndex(int key, ArrayList ar)
    {
        for (int i = 0; i < ar.Count; ++i)
        {
            if (key == (int)ar[i])
            {
                return i;
            }
        }

        return -1;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Draws random indices and skips those already taken, so the loop ends once every index from 0
    /// to length minus 1 has been used. The result is a new shuffled ArrayList, and the input is
    /// left unchanged; an empty input returns an empty list at once.
    /// </summary>
    public ArrayList RandomSort(ArrayList array)
    {
        int length = array.Count;
        List<int> usedIndices = new List<int>();

        ArrayList newArray = new ArrayList();

        System.Random rd = new System.Random();
        int myCount = 0;
        while (usedIndices.Count < length)
        {
            int random = rd.Next(0, length);
            if (!(usedIndices.Contains(random)))
            {
                usedIndices.Add(random);
                newArray.Add(array[random]);
                ++myCount;
            }
        }

        return newArray;
    }
}
