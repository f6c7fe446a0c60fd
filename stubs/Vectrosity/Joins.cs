// Stand-in for Vectrosity's Joins enum (outside code): the values the callers use, in Vectrosity's order.
namespace Vectrosity
{
    public enum Joins
    {
        Fill,
        Weld
    }
}
