/*
 * A serializable holder for one skin's sprite array, listed in GameManager.arrSkin.
 */
using UnityEngine;

[System.Serializable]
public class Skin
{
    public Sprite[] arrSprite;
}
