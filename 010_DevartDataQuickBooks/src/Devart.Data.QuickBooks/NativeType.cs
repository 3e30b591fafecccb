/*
 * Value kinds are numbered from 1, so default zero matches no member.
 */
namespace Devart.Data.QuickBooks
{
    internal enum NativeType
    {
        String = 1,
        Boolean,
        Date,
        Datetime,
        Integer,
        Double,
        Reference,
        Attr,
        Array,
        Enum
    }
}
