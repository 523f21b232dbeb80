/*
 * Holds soldier pivot groups for each level. For the chosen level, it passes each group's pivot
 * array to InFiltrateHandler.SetTargetToEnemy.
 */
using UnityEngine;

[System.Serializable]
public class SoliderPivots
{
    public Transform[] _Pivots;
}

[System.Serializable]
public class LevelSoldierPivots
{
    public SoliderPivots[] _SoliderPivots;
}

public class InFiltrateLevelManager : MonoBehaviour {
    
    #region 

    [SerializeField]
    private InFiltrateHandler _InFiltrateHandler;
    [SerializeField]
    private LevelSoldierPivots[] _LevelSoldierPivots;

    #endregion

    #region 

    public void SetLevel(int pLevel)
    {
        // Levels are 1-based: level 1 reads index 0, so 0 or a level above the array length is out
        // of range.
        pLevel--;

        for (int a = 0; a < _LevelSoldierPivots[pLevel]._SoliderPivots.Length; a++)
        {
            _InFiltrateHandler.SetTargetToEnemy(_LevelSoldierPivots[pLevel]._SoliderPivots[a]._Pivots);
        }
    }

    #endregion
}
