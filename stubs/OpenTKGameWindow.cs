// Stand-in: the window class of the older OpenTK-based MonoGame, gone in MonoGame 3.8, whose window
// is SDL's. Game1.Window_ClientSizeChanged looks up its private field updateClientBounds; this class
// has no members, so the lookup finds nothing and the handler only rebuilds the projection.
namespace Microsoft.Xna.Framework
{
    class OpenTKGameWindow
    {
    }
}
