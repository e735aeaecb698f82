/*
 * Plain data for one ant: its scene object, sprite, water object and a state that starts at 0,
 * with point value and speed set by type.
 */
using System;
using UnityEngine;

[Serializable]
public class antClass
{
    public GameObject theObject;
    public UISprite theSprite;
    public GameObject theWater;
    public int type;
    public int point;
    public int speed;
    public int eater;
    public int state;

    public antClass(int thisType)
    {
        type = thisType;
        state = 0;
        theWater = null;
        // Types 1 to 6 set points and speed; for example, type 3 is worth 30 at speed 10, and any
        // other type leaves both at 0.
        switch (type)
        {
            case 1:
                point = 10;
                speed = 5;
                break;
            case 2:
                point = 20;
                speed = 7;
                break;
            case 3:
                point = 30;
                speed = 10;
                break;
            case 4:
                point = 20;
                speed = 4;
                break;
            case 5:
                point = 30;
                speed = 3;
                break;
            case 6:
                point = 30;
                speed = 4;
                break;				
        }
    }
}
