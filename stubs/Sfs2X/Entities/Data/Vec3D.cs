// Stand-in for the SmartFox client library's Vec3D (library not available here): a position in an MMO room.
namespace Sfs2X.Entities.Data
{
    public class Vec3D
    {
        public Vec3D(float px, float py, float pz)
        {
            FloatX = px;
            FloatY = py;
            FloatZ = pz;
        }

        public float FloatX { get; private set; }

        public float FloatY { get; private set; }

        public float FloatZ { get; private set; }

        public override string ToString()
        {
            return "(" + FloatX + "," + FloatY + "," + FloatZ + ")";
        }
    }
}
