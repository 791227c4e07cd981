/*
 * Vertex layout that pairs a position with a normal, like the position and normal pairs that
 * SpherePrimitive passes to AddVertex; its element list and byte size must stay in step with the
 * two fields.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace BingoParty
{
    /// <summary>
    /// Custom vertex structure holding a position and a normal.
    /// </summary>
    public struct VertexPositionNormal
    {
        public Vector3 Position;
        public Vector3 Normal;

        public VertexPositionNormal(Vector3 position, Vector3 normal)
        {
            Position = position;
            Normal = normal;
        }

        /// <summary>
        /// The normal starts at byte offset 12, right after the three position floats, so the field
        /// order must match these offsets.
        /// </summary>
        public static readonly VertexElement[] VertexElements = new[]
        {
            new VertexElement(0, 0, VertexElementFormat.Vector3,
                                    VertexElementMethod.Default, VertexElementUsage.Position, 0),

            new VertexElement(0, sizeof(float) * 3, VertexElementFormat.Vector3,
                                    VertexElementMethod.Default, VertexElementUsage.Normal, 0)
        };

        /// <summary>
        /// 24-byte stride: two Vector3 values of 12 bytes each.
        /// </summary>
        public const int SizeInBytes = sizeof(float) * (3 + 3);
    }
}
