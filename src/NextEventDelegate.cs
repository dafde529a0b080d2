/*
 * Callback type that takes one int pattern and returns nothing.
 */
using UnityEngine;


public delegate void NextEventDelegate(int pattern );
