/*
 * Serializable holder that groups three difficulty buttons, a chosen-level marker and their
 * locked, normal and chosen sprites into one Inspector field.
 */
using UnityEngine;

[System.Serializable]
public class BtnChooseLevelMap
{
    public GameObject objBtnNormal;
    public GameObject objBtnHard;
    public GameObject objBtnVeryHard;
    public GameObject objBtnLeveChoosing;

    public Sprite spr_BtnLock;
    public Sprite spr_BtnNormal;
    public Sprite spr_BtnHard;
    public Sprite spr_BtnVeryHard;
    public Sprite spr_BtnChooseNormal;
    public Sprite spr_BtnChooseHard;
    public Sprite spr_BtnChooseVeryHard;

}
