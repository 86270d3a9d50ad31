/*
 * Serializable states for showing and hiding: two in progress, two finished.
 */
using System;

[Serializable]
public enum CSFHIAnimableState
{
    appearing,
    appeared,
    disappearing,
    disappeared
}
