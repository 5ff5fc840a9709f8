/*
 * Holds two static game-state values shared between scripts: a remaining count starting at 3 and a
 * game-over flag, both reset by InitScript.
 */
using UnityEngine;

public class Globle : MonoBehaviour
{
    public static int lastNum = 3;
    public static bool gameOver = false;

    void Start()
    {

    }

    void Update()
    {

    }
}
