using UnityEngine;

/// <summary>
/// Event 面板的控制：sits on the root of an event panel (a close look at an item or clue, opened
/// over the scene) and works as guiziContl does: its "return" child goes back to the panel under
/// it. baseGuizi.aotoClose, from a step two levels down, clicks that child after a solved step.
/// </summary>
public class Event_guiziContl : guiziContl
{
}
