/*
 * Holds fixed Quaternion values under direction names, plus one nine-entry int table, with no
 * logic of its own. Every field is public static and writable, so an assignment anywhere changes
 * the value that every later reader sees. Quaternion is a struct, so readers get copies, and
 * changing a copy leaves the field as it was.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    /// <summary>
    /// Declared without an access modifier, so the class is internal and only code in the same
    /// assembly can reach it.
    /// </summary>
    class Direction2D
    {

        //"x":0.0,"y":0.0,"z":0.0,"w":0.0
        public static Quaternion ZERO = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);
        //"x":1.0,"y":0.0,"z":0.0,"w":0.0
        public static Quaternion BACK = new Quaternion(1.0f, 0.0f, 0.0f, 0.0f);
        //"x":0.9,"y":0,"z":0.4,"w":0
        public static Quaternion RIGHT_UP = new Quaternion(0.9f, 0, 0.4f, 0.0f);
        //"x":0.7,"y":0,"z":0.7,"w":0
        public static Quaternion RIGHT = new Quaternion(0.7f, 0, 0.7f, 0.0f);
        //"x":0.4,"y":0,"z":0.9,"w":0
        public static Quaternion RIGHT_DOWN = new Quaternion(0.4f, 0, 0.9f, 0.0f);
        //"x":0,"y":0,"z":1,"w":0
        public static Quaternion FRONT = new Quaternion(0.0f, 0.0f, 1.0f, 0.0f);
        //"x":0.4,"y":0,"z":-0.9,"w":0
        public static Quaternion LEFT_DOWN = new Quaternion(0.4f, 0, -0.9f, 0.0f);
        //"x":0.7,"y":0,"z":-0.7,"w":0
        public static Quaternion LEFT = new Quaternion(0.7f, 0, -0.7f, 0.0f);
        //"x":0.9,"y":0,"z":-0.4,"w":0
        public static Quaternion LEFT_UP = new Quaternion(0.9f, 0, -0.4f, 0.0f);
        //"x":0.9,"y":0,"z":0.0,"w":-0.3
        public static Quaternion TITLE_RATATION = new Quaternion(0.9f, 0, 0.0f, -0.3f);
        public static int[] towards = { 0, -90, -45, 0, 45, 90, 135, 180, -135 };
    }
}
