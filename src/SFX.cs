/*
 * Sound effect category: in-game or UI.
 */
using UnityEngine;

public enum SFX
{
    Game,
    UI
}
