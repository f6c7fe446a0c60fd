// Stand-in for Vectrosity's LineType enum (outside code): the one value the callers use.
namespace Vectrosity
{
    public enum LineType
    {
        Continuous
    }
}
