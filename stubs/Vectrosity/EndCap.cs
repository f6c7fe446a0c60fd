// Stand-in for Vectrosity's EndCap enum (outside code): the one value the callers use.
namespace Vectrosity
{
    public enum EndCap
    {
        Both
    }
}
