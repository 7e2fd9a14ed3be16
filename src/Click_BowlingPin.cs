/*
 * Passes a click on this object to its linked Each_BGCell, if one is set.
 */
using UnityEngine;

public class Click_BowlingPin : MonoBehaviour
{
    public Each_BGCell _Each_BGCell;

    public void Click_Obj()
    {
        if (_Each_BGCell != null)
        {
            _Each_BGCell.ClickBG_EachCell();
        }
    }
}
