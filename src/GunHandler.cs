/*
 * Keeps six gun stats in fields and mirrors every change into PlayerPrefs, so upgrades persist
 * between sessions. Start seeds base values on first run and then loads the stored ones. The
 * setters add a change to the current value rather than replace it, and each save writes all six
 * stats.
 */
using System;
using UnityEngine;

public class GunHandler : MonoBehaviour
{
    int miDamage;
    int miStablity;
    int miZoom;
    int miReload;
    int miRange;
    int miClipSize;

    void Start()
    {
        // On first run the fields are still 0, so adding 50,0,2,2,2,1 makes those the base stats;
        // they are saved and then read back below.
        if(!PlayerPrefs.HasKey("InitGun"))
        {
            SetGunUpdate(50,0,2,2,2,1);

            PlayerPrefs.SetInt("InitGun",1);
        }

        miDamage = PlayerPrefs.GetInt("GunDamage");
        miStablity = PlayerPrefs.GetInt("GunStablity");
        miZoom = PlayerPrefs.GetInt("GunZoom");
        miReload = PlayerPrefs.GetInt("GunReload");
        miRange = PlayerPrefs.GetInt("GunRange");
        miClipSize = PlayerPrefs.GetInt("GunClipSize");
    }

    /// <summary>
    /// Adds each argument to its stat, e.g. damage 50 plus 10 gives 60; negative values lower a
    /// stat.
    /// </summary>
    public void SetGunUpdate(int pDamage ,int pStablity, int pZoomCapsity, int pReload, int pRange, int pClipSize)
    {
        miDamage += pDamage;
        miStablity += pStablity;
        miZoom += pZoomCapsity;
        miReload += pReload;
        miRange += pRange;
        miClipSize += pClipSize;
        SetToPlayerprefs();
    }

    public void GetGunPropertires(out int pDamage ,out int pStablity,out int pZoomCapsity,out int pReload,out int pRange ,out int pClipSize)
    {
        pDamage = miDamage ;
        pStablity = miStablity ;
        pZoomCapsity = miZoom ;
        pReload = miReload ;
        pRange = miRange ;
        pClipSize = miClipSize ;
    }

    /// <summary>
    /// Changes one stat by pValue; an unmatched enum value changes nothing but still saves all
    /// stats.
    /// </summary>
    public void SetGunPropertires(GunProperites pRespectiveProperites, int pValue)
    {
        switch(pRespectiveProperites)
        {
            case GunProperites.Damage:
                miDamage += pValue;
                break;
            case GunProperites.Stablity:
                miStablity += pValue;
                break;
            case GunProperites.ZoomCapasity:
                miZoom += pValue;
                break;
            case GunProperites.Reload:
                miReload += pValue;
                break;
            case GunProperites.Range:
                miRange += pValue;
                break;
            case GunProperites.ClipSize:
                miClipSize += pValue;
                break;
            default:
                break;
        }
        SetToPlayerprefs();
    }

    /// <summary>
    /// Returns 0 for an enum value with no matching stat.
    /// </summary>
    public int  GetGunPropertires(GunProperites pRespectiveProperites)
    {
        switch(pRespectiveProperites)
        {
            case GunProperites.Damage:
                return miDamage;
            case GunProperites.Stablity:
                return miStablity;
            case GunProperites.ZoomCapasity:
                return miZoom;
            case GunProperites.Reload:
                return miReload;
            case GunProperites.Range:
                return miRange;
            case GunProperites.ClipSize:
                return miClipSize;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Writes all six stats under the same keys Start reads.
    /// </summary>
    void SetToPlayerprefs()
    {
        PlayerPrefs.SetInt("GunDamage", miDamage);
        PlayerPrefs.SetInt("GunStablity", miStablity);
        PlayerPrefs.SetInt("GunZoom", miZoom);
        PlayerPrefs.SetInt("GunReload",miReload);
        PlayerPrefs.SetInt("GunRange", miRange);
        PlayerPrefs.SetInt("GunClipSize", miClipSize);
    }
}
