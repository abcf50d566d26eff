using hydra.deckeditor;
using hydra.deckeditor.data;
using UnityEngine;



/// <summary>
/// For the lectiles
/// currently implemented as subscriber, but renderer would work, too.
/// </summary>
public class DropZoneArea : Subscriber<DeckDragState>
{
	

}
