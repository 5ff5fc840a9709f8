/*
 * Holds one faction shop entry: its id, costs, materials, remaining times and shop type.
 */
using UnityEngine;
using System.Collections;
public class FactionShopListVO
{
    public string id = "";
    public int materialType;
    public ArrayList materialArr=null;
    public int times;
    public int shopType;
    public int bind;
    public int donateCost = 0;
    public int price = 0;
    public int lvl;

}
