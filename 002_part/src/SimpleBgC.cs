/*
 * Declares a callback type that takes no arguments and returns nothing.
 */
using UnityEngine;

public delegate void VoidCallback();
