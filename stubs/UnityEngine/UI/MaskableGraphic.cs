// Stand-in for the game engine's MaskableGraphic: a Graphic that a mask can clip.
namespace UnityEngine.UI
{
    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; } = true;
    }
}
