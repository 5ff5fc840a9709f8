/*
 * Drives a simple round game screen. Start collects the child sliced sprites named "1". OnGUI
 * shows the remaining count from Globle between two localized strings, with a button that does
 * nothing unless Globle.gameOver is set. When it is set, the button resets the count to 3,
 * reactivates the collected objects, clears their RoundGame click flag, hides every child label
 * and the plane, and clears game over.
 */
using UnityEngine;
using System.Collections.Generic;

public class InitScript : MonoBehaviour
{
    List<GameObject> arrNum = new List<GameObject>();

    public GameObject plane;

    void Start()
    {
        // GetComponentsInChildren without includeInactive returns only active children, so sprites
        // inactive at Start are never collected.
        UISlicedSprite[] sprs = this.gameObject.GetComponentsInChildren<UISlicedSprite>();
        string name = "1";
        foreach (UISlicedSprite spr in sprs)
        {
            if (spr.spriteName == name)
            {
                arrNum.Add(spr.gameObject);
            }
        }
    }

    void OnGUI()
    {
        GUI.Label(new Rect(0, 0, 200, 50), LanUtil.getValue(1074012) + Globle.lastNum +LanUtil.getValue(1074013));


        if (GUI.Button(new Rect(200, 0, 200, 50), LanUtil.getValue(1074014)))
        {
            if (Globle.gameOver)
            {
                Globle.lastNum = 3;

                foreach (GameObject go in arrNum)
                {
                    go.SetActiveRecursively(true);
                    // Each collected object must carry a RoundGame component, or this throws.
                    go.GetComponent<RoundGame>().isClick = false;
                }

                // Labels are gathered after the reactivation above, so labels on the reactivated
                // objects are hidden too.
                UILabel[] labels = this.gameObject.GetComponentsInChildren<UILabel>();
                foreach (UILabel label in labels)
                {
                    label.gameObject.SetActiveRecursively(false);
                }

                plane.SetActiveRecursively(false);

                Globle.gameOver = false;
            }
        }
    }

    void Update()
    {

    }
}
