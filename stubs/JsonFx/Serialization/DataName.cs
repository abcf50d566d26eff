// Stand-in replacing the JsonFx library's DataName: the name of a property token.
namespace JsonFx.Serialization
{
    public struct DataName
    {
        public readonly string LocalName;

        public DataName(string localName)
        {
            this.LocalName = localName;
        }
    }
}
