/*
 * Offers a four-way choice each time the object is enabled. The chosen option stores a PlayerPrefs
 * flag and picks the object that the inherited open step uses. onOpen from baseGuizi then runs if
 * GetCanOp allows it.
 */
using UnityEngine;

public class seleAction : baseGuizi
{
    public int seleA_int;
    public int seleB_int;
    public int seleC_int;
    public int seleD_int; 

    public int SeleID;
    public GameObject seleA;
    public GameObject seleB;
    public GameObject seleC;
    public GameObject seleD;

    private void OnEnable()
    {
        base.OnEnable();
        // openGuizi is the callback that receives the chosen option, 1 to 4.
        GameManager.GetInstance().showSele(SeleID, openGuizi);
    }
    private void openGuizi(int index)
    {
        print("sele --" + index);
        switch (index)
        {
            case 1:
                // A value of zero stores no flag. Otherwise the key is "valueKey" plus the number;
                // for example, 5 sets valueKey5 to 1.
                if (seleA_int != 0)
                {
                    PlayerPrefs.SetInt("valueKey" + seleA_int, 1);
                }
				完成后要打开的OBJ = seleA;
                break;
            case 2:
                if (seleB_int != 0)
                {
                    PlayerPrefs.SetInt("valueKey" + seleB_int, 1);
                }
				完成后要打开的OBJ = seleB;
                break;
            case 3:
                if (seleC_int != 0)
                {
                    PlayerPrefs.SetInt("valueKey" + seleC_int, 1);
                }
			    完成后要打开的OBJ = seleC;
                break;
            case 4:
                if (seleD_int != 0)
                {
                    PlayerPrefs.SetInt("valueKey" + seleD_int, 1);
                }
			    完成后要打开的OBJ = seleD;
                break;
        }
        // An index outside 1 to 4 leaves 完成后要打开的OBJ unchanged but still reaches this check.
        if (GetCanOp())
        {
            onOpen();
        }
    }
}
