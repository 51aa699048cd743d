/*
 * Defines a vertex layout that carries a position, a normal and a colour, so MonoGame buffers
 * built from it know where each field sits. The static constructor builds the declaration once,
 * and the IVertexType property hands that same object to the graphics device.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace MojaDrugaGraMonoGame
{
    public struct VertexPositionNormalColor : IVertexType
    {
        public Vector3 Position;
        public Vector3 Normal;
        public Color Color;

        public static readonly VertexDeclaration VertexDeclaration;

        VertexDeclaration IVertexType.VertexDeclaration
        {
            get { return VertexDeclaration; }
        }

        public VertexPositionNormalColor(Vector3 position, Vector3 normal, Color color)
        {
            Position = position;
            Normal = normal;
            Color = color;
        }

        static VertexPositionNormalColor()
        {
            // Offsets follow the field order and sizes. Position takes 12 bytes (three floats), so
            // Normal starts at 12 and Color at 24, which makes a 28-byte vertex. Reordering the
            // fields needs new offsets.
            VertexDeclaration = new VertexDeclaration(
                new VertexElement(0, VertexElementFormat.Vector3, VertexElementUsage.Position, 0),
                new VertexElement(12, VertexElementFormat.Vector3, VertexElementUsage.Normal, 0),
                new VertexElement(24, VertexElementFormat.Color, VertexElementUsage.Color, 0)
                );
        }

    }
}
