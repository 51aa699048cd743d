// Stand-in: the namespace Microsoft.Xna.Framework.GamerServices, which MonoGame 3.8 no longer has.
// The source files still name it in a using line but use none of its members, so it stays empty.
namespace Microsoft.Xna.Framework.GamerServices
{
}
