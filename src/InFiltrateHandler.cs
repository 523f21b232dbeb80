/*
 * Hands enemy transforms to sniper-shooting targets in order, then later alerts only the targets
 * already filled.
 */
using UnityEngine;

public class InFiltrateHandler : MonoBehaviour
{
    public Transform _Sniper;
    [SerializeField]
    NavTargetSniperShoot[] NavTargetSniperShoot;
    int miIndex;

    public void SetTargetToEnemy(Transform[] pTrans)
    {
        NavTargetSniperShoot[miIndex].SetLevelParent(pTrans);
        miIndex++;
    }

    public void SetAlertEnemies()
    {
        for (int i = 0; i < miIndex; i++)
        {
            NavTargetSniperShoot[i].SetTargetSniper();
        }
    }
}
