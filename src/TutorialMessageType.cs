/*
 * Serializable kind of tutorial step: speech, an instruction, or a delay.
 */
using System;

[Serializable]
public enum TutorialMessageType
{
    Speech,
    Instruction,
    Delay
}
